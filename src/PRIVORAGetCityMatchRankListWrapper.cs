/*
 * Describes the city-match ranking request: the constructor sets the server route, and the fields
 * marked with the async-response attribute hold the ranked list and the player's own entry, each
 * with score and money.
 */
using UnityEngine;

public class PRIVORACityMatchClub : PRIVORAQualifyingClub
{
    [PRIVORAAsyncResponse]
    public int cityMatchScore;

    [PRIVORAAsyncResponse]
    public int cityMatchMoney;
}

public class PRIVORAGetCityMatchRankListWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORACityMatchClub[] rankList;

    [PRIVORAAsyncResponse]
    public PRIVORACityMatchClub clubRankInfo;

    public PRIVORAGetCityMatchRankListWrapper()
    {
        route = "game.rankHandler.getCityMatchRankList";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
