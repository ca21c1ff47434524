/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

/// <summary>
/// 从左侧滑入主页面中点
/// </summary>
public class LeftToMain : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
