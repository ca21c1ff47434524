/*
 * Money controller variant for diamonds. After base start-up it switches tipDataId to 5, reads its
 * value from the club's diamond count, and opens the diamond recharge board on sync click.
 */
using System.Collections;

/// <summary>
/// 钻石控件
/// </summary>
public class PRIVORADiamondController : PRIVORAMoneyController
{
    protected override void onStartReady()
    {
        base.onStartReady();
        tipDataId = 5;
    }
    protected override int realValue()
    {
        return DFCGM.current.PRIVORAPlayerClub.diamond;
    }

    protected override IEnumerator onSyncClick()
    {
        CMM.current.ui.showScale<PRIVORARechargeDiamondBoard>("Prefabs/UI/RechargeDiamond/");
        yield return new UnityEngine.WaitForEndOfFrame();
    }
}
