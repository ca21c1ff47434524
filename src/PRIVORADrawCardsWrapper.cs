/*
 * Sends a draw request for drawCardId on the drawCards route and merges the response into
 * PRIVORAPlayerClub. syncToMemory runs the base sync first, then applies one shared rule to three
 * timestamps, then writes the server clock, the draw-count arrays and the guide counters.
 */
using System;

public class PRIVORADrawCardsWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    [PRIVORAAsyncResponse]
    public int[] firstDrawList;

    [PRIVORAAsyncResponse]
    public PRIVORADrawTenTimesList[] drawTenTimesList; //十连卡池次数

    [PRIVORAAsyncRequest]
    public int drawCardId;

    [PRIVORAAsyncResponse]
    public DateTime nextFreeDiamondDrawTime = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public DateTime reAwardPayToFreeTime = PRIVORAObj.default_time; //下一周期付费兑换免费道具时间

    [PRIVORAAsyncResponse]
    public DateTime endPayToFreeTime = PRIVORAObj.default_time; //付费兑换免费道具结束时间

    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time; //服务器当前时间,便于由服务器计算出距离下一周期时间和走势图红点

    [PRIVORAAsyncResponse]
    public int guideDrawCardCount = -99;
    [PRIVORAAsyncResponse]
    public int guideDrawCardTotalCount = -99;

    public PRIVORADrawCardsWrapper()
    {
        route = "game.drawCardHandler.drawCards";
    }

    public override void syncToMemory()
    {
        // After the base sync, each time below is kept only if it is past default_time and not
        // earlier than the stored one; otherwise the stored value is reset to default_time. For
        // example, a stored 10:00 and a response of 09:00 leave default_time, not 10:00.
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
            // Written only when the response carries a non-default value, so otherwise the last
            // known server clock stays.
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
        }

        if (firstDrawList != null)
        {
            // A null array leaves the stored list untouched.
            DFCGM.current.PRIVORAPlayerClub.firstDrawList = firstDrawList;
        }

        if (drawTenTimesList != null)
        {
            DFCGM.current.PRIVORAPlayerClub.drawTenTimesList = drawTenTimesList;
        }

        // The guide counters are copied unconditionally, so if the response does not set them, the
        // -99 initial values are stored.
        DFCGM.current.PRIVORAPlayerClub.guideDrawCardCount = guideDrawCardCount;
        DFCGM.current.PRIVORAPlayerClub.guideDrawCardTotalCount = guideDrawCardTotalCount;
    }
}
