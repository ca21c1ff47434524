/*
 * Defines the one-on-one club entry, a qualifying club extended with win count and win rate, and
 * the wrapper that requests the overall one-on-one ranking over its own route.
 */
using UnityEngine;

public class PRIVORAOneOnOneClub : PRIVORAQualifyingClub
{
    [PRIVORAAsyncResponse]
    public int winCount;

    [PRIVORAAsyncResponse]
    public int winRate;
}

public class PRIVORAGetOneOnOneRankListWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAOneOnOneClub[] rankList;

    [PRIVORAAsyncResponse]
    public PRIVORAOneOnOneClub clubRankInfo;

    public PRIVORAGetOneOnOneRankListWrapper()
    {
        route = "game.rankHandler.getSingleMatchRankList";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
