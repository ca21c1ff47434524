using UnityEngine;

/// <summary>
/// 不隐藏相机
/// </summary>
public class PRIVORADonotHideCamera : MonoBehaviour {

}
