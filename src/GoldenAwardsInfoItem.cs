using IFix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 联赛金光闪闪之夜内容值
/// </summary>
public class GoldenAwardsInfoItem : MonoBehaviour
{
    
}
