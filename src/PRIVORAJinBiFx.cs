using UnityEngine;

/// <summary>
/// 金币飞行效果类（同样适用于钻石）
/// </summary>
public class PRIVORAJinBiFx : MonoBehaviour
{


}
