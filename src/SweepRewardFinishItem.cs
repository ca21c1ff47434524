using UnityEngine.UI;
using UnityEngine;

///
/// 扫荡结束奖励
/// 
public class SweepRewardFinishItem : CCMaskBehaviour
{
}
