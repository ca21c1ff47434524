using UnityEngine;

/// <summary>
/// 防止相机被隐藏
/// </summary>
public class DonotHideCamera : MonoBehaviour
{

}
