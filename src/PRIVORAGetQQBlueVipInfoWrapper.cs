/*
 * Request wrapper for QQ blue VIP info. It sends openId, openKey and pfKey to the server route set
 * in the constructor. After the base sync it stores the returned info on the player club.
 */
using UnityEngine;

public class PRIVORAGetQQBlueVipInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public string openId;
    [PRIVORAAsyncRequest]
    public string openKey;
    [PRIVORAAsyncRequest]
    public string pfKey;
    [PRIVORAAsyncResponse]
    public PRIVORABlueVipInfo blueVipInfo;

    public PRIVORAGetQQBlueVipInfoWrapper()
    {
        route = "game.playerHandler.getQQBlueVipInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.blueVipInfo = blueVipInfo;
    }
}

public class PRIVORABlueVipInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int isBlueVip;
    [PRIVORAAsyncResponse]
    public int isSuperBlueVip;
    [PRIVORAAsyncResponse]
    public int isYearBlueVip;
    [PRIVORAAsyncResponse]
    public int blueVipLevel;

    public bool BlueVip
    {
        get
        {
            // Any one of the three flags set to 1 counts as blue VIP; blueVipLevel plays no part
            // in this test.
            return isBlueVip == 1 || isSuperBlueVip == 1 || isYearBlueVip == 1;
        }
    }
}
