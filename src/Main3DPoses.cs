using UnityEngine;

/// <summary>
/// 主界面的构图
/// </summary>
public class Main3DPoses : MonoBehaviour
{
}
