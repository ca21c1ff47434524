/*
 * Caches the transform as a RectTransform in Awake; it stays null before Awake or for a plain
 * Transform.
 */
using UnityEngine;

/// <summary>
/// 带RectTransform的UI基类
/// </summary> 
public class PRIVORARectTransformBehaviours : MonoBehaviour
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
