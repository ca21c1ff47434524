using UnityEngine;

/// <summary>
/// 不要隐藏我
/// </summary>
public class PRIVORADonotHideMe : MonoBehaviour {

}
