/*
 * Empty component: Start and Update are both empty.
 */
using UnityEngine;

/// <summary>
/// 从主页面中点滑入左侧页面
/// </summary>
public class MainToLeft : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
