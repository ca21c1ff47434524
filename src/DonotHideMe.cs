using UnityEngine;

/// <summary>
/// 防止节点被隐藏
/// </summary>
public class DonotHideMe : MonoBehaviour
{

}
