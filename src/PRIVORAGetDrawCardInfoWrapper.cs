/*
 * Fetches general draw-card info on the getDrawCardInfo route and merges it into
 * PRIVORAPlayerClub. Its syncToMemory repeats the drawCards merge for the three draw timestamps,
 * the server clock and the draw-count arrays. It then adds the discount activity steps, the
 * discount end time, a team card level, and the discount-all flag and count. This refreshes the
 * same discount state that PRIVORADiscountedScoutWrapper writes.
 */
using System;

/// <summary>
/// Holds one card pool's expiry time; the fixed initializer is the value left if the response does
/// not set it.
/// </summary>
public class PRIVORAListAndExpireTime : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public DateTime expireTime = new DateTime(2010, 1, 1, 1, 1, 1);
}

public class PRIVORAGetDrawCardInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public int[] firstDrawList; //首次兑换的次数

    [PRIVORAAsyncResponse]
    public PRIVORAListAndExpireTime[] drawCardList; //卡池兑换次数、时间

    [PRIVORAAsyncResponse]
    public PRIVORADrawTenTimesList[] drawTenTimesList; //十连卡池次数、时间

    [PRIVORAAsyncResponse]
    public DateTime nextFreeDiamondDrawTime = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public DateTime reAwardPayToFreeTime = PRIVORAObj.default_time; //下一周期付费兑换免费道具时间

    [PRIVORAAsyncResponse]
    public DateTime endPayToFreeTime = PRIVORAObj.default_time; //付费兑换免费道具结束时间

    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time; //服务器当前时间,便于由服务器计算出距离下一周期时间和走势图红点

    [PRIVORAAsyncResponse]
    public int discountAll = -99; // 0否(或没字段返回) 1是
    [PRIVORAAsyncResponse]
    public int discountAllCount = -99; // 就是70 或80
    [PRIVORAAsyncResponse]
    public DateTime discountEndTime = PRIVORAObj.default_time;
    //疯狂折扣   这个活动客户端调用该接口。。。。无论是否开启折扣活动都返回


    [PRIVORAAsyncResponse]
    public int teamCardShowLevel = -99;
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncActivities[] steps; //源自 /drawCardDiscountActivityInfo  疯狂折扣活动


    public PRIVORAGetDrawCardInfoWrapper()
    {
        route = "game.drawCardHandler.getDrawCardInfo";
    }

    public override void syncToMemory()
    {
        // As in the drawCards response, each time is kept only when it is past default_time and
        // not earlier than the stored value; otherwise the stored value is reset to default_time.
        base.syncToMemory();
        //设置下一周期免费钻石的时间(可能为默认值)
        if ((nextFreeDiamondDrawTime > PRIVORAObj.default_time) &&
            (nextFreeDiamondDrawTime >= DFCGM.current.PRIVORAPlayerClub.nextFreeDiamondDrawTime))
        {
            DFCGM.current.PRIVORAPlayerClub.nextFreeDiamondDrawTime = nextFreeDiamondDrawTime;
        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.nextFreeDiamondDrawTime = PRIVORAObj.default_time;
        }

        //设置下一周期付费兑换免费道具时间(可能为默认值)
        if ((reAwardPayToFreeTime > PRIVORAObj.default_time) &&
            (reAwardPayToFreeTime >= DFCGM.current.PRIVORAPlayerClub.reAwardPayToFreeTime))
        {
            DFCGM.current.PRIVORAPlayerClub.reAwardPayToFreeTime = reAwardPayToFreeTime;
        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.reAwardPayToFreeTime = PRIVORAObj.default_time;
        }

        //设置付费兑换免费道具结束时间(可能为默认值)
        if ((endPayToFreeTime > PRIVORAObj.default_time) &&
            (endPayToFreeTime >= DFCGM.current.PRIVORAPlayerClub.endPayToFreeTime))
        {
            DFCGM.current.PRIVORAPlayerClub.endPayToFreeTime = endPayToFreeTime;
        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.endPayToFreeTime = PRIVORAObj.default_time;
        }

        //服务器当前时间
        if (serverCurrentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
        }

        if (firstDrawList != null)
        {
            DFCGM.current.PRIVORAPlayerClub.firstDrawList = firstDrawList;
        }

        if (drawTenTimesList != null)
        {
            DFCGM.current.PRIVORAPlayerClub.drawTenTimesList = drawTenTimesList;
        }

        if (steps != null)
        {
            // Like the arrays above, steps replace the stored value only when present, so a null
            // keeps the old steps.
            DFCGM.current.PRIVORAPlayerClub.steps = steps;
        }


        // discountEndTime follows the same later-or-reset rule: a response equal to the stored
        // time is kept, while an earlier one clears the stored value to default_time.
        if ((discountEndTime > PRIVORAObj.default_time) && (discountEndTime >= DFCGM.current.PRIVORAPlayerClub.discountEndTime))
        {
            DFCGM.current.PRIVORAPlayerClub.discountEndTime = discountEndTime;
        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.discountEndTime = PRIVORAObj.default_time;
        }

        // -99 is the initializer, so the level is written only when the response supplied another
        // value.
        if (teamCardShowLevel != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.teamCardShowLevel = teamCardShowLevel;
        }


        // These two are written on every sync: a missing discountAll gives false and a missing
        // count stores -99.
        DFCGM.current.PRIVORAPlayerClub.isDiscountAll = discountAll == 1 ? true : false;
        DFCGM.current.PRIVORAPlayerClub.discountAllCount = discountAllCount;
    }
}
