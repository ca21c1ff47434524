/*
 * Reward icon whose override of the count display hides the count text and shows it only when the
 * item number is above 1.
 */
using IFix.Core;
using UnityEngine;
using IFix;
using UnityEngine.UI;

///
/// 零碎奖励
/// 
public class SweepRewardItem : CommonConfirmAccessory
{
    #region 扩展方法
    protected override void setTextNumber()
    {
        rewardGroupCountText_.gameObject.SetActive(false);
        if (itemGroupItem_.number > 1)
        {
            rewardGroupCountText_.gameObject.SetActive(true);
            rewardGroupCountText_.text = itemGroupItem_.number.ToString();
        }
    }

    #endregion  
}
