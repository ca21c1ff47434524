/*
 * Caches this object's RectTransform in Awake. A subclass that overrides Awake must call
 * base.Awake, or rectTrans stays null.
 */
using UnityEngine;

/// <summary>
/// 带RectTransform的UI基类
/// </summary> 
public class CCRectTransformBehaviours : MonoBehaviour
{
    /// <summary>
    /// 在Awake里才会对rectTrans进行赋值，注意该数据读取的使用方法
    /// </summary> 
    public RectTransform rectTrans { get; private set; }
    protected virtual void Awake()
    {
        rectTrans = this.transform as RectTransform;
    }
}
