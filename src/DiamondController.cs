/*
 * Shows the club's diamond count as the money value, and opens the diamond recharge board at full
 * scale when the plus button is clicked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DiamondController : MoneyController {
    protected override void onStartReady()
    {
        base.onStartReady();
        tipDataId = 5;
    }
    //点击加号跳转
    protected override IEnumerator onSyncClick()
    {
        CMM.current.ui.showScale<RechargeDiamondBoard>();
        yield return new WaitForEndOfFrame();
    }
    //真实值
    protected override int realValue()
    {
        return GM.current.playerClub.diamond;
    }
}
