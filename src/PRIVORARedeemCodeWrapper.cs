/*
 * Sends a redeem code and receives the rewarded item group together with the QQ-group redeem
 * state.
 */
using UnityEngine;

/// <summary>
/// 兑换码兑换
/// </summary>
public class PRIVORARedeemCodeWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    [PRIVORAAsyncRequest]
    public string redeemCode;

    //qq群的领取情况 -1未加群 0未领取 1已领取
    [PRIVORAAsyncResponse]
    public int qqGroupRedeemGetState = -99;

    public PRIVORARedeemCodeWrapper()
    {
        route = "game.settingHandler.redeemCode";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (qqGroupRedeemGetState != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.qqGroupRedeemGetState = qqGroupRedeemGetState;
            DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateQQRedeem");
        }
    }
}
