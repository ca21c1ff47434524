/*
 * Declares the route for the daily one-on-one ranking and reuses PRIVORAOneOnOneClub entries;
 * syncToMemory adds nothing beyond the base class step.
 */
using UnityEngine;

public class PRIVORAGetOneOnOneDayRankListWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAOneOnOneClub[] rankList;

    [PRIVORAAsyncResponse]
    public PRIVORAOneOnOneClub clubRankInfo;

    public PRIVORAGetOneOnOneDayRankListWrapper()
    {
        route = "game.rankHandler.getDaySingleMatchRankList";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
