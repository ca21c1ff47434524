using UnityEngine;

/// <summary>
/// 不要禁止我
/// </summary>
public class PRIVORADonotDisableMe : MonoBehaviour {

}
