/*
 * Requests statistics for a teamId. It receives both sides as PRIVORAMatchSociety, plus per-club
 * PRIVORAClubStatisticsData arrays and battleRound. syncToMemory only calls the base, so nothing
 * is copied to the player club and callers read the results from this wrapper.
 */
using UnityEngine;

public class PRIVORAGuildMatchStatisticsWrapper : PRIVORASyncToMemoryObject
{
    // request:
    [PRIVORAAsyncRequest]
    public int teamId = -99;

    // response:
    [PRIVORAAsyncResponse]
    public PRIVORAMatchSociety mySociety;
    [PRIVORAAsyncResponse]
    public PRIVORAMatchSociety enemySociety;
    [PRIVORAAsyncResponse]
    public PRIVORAClubStatisticsData[] myClubStatisticsDatas;
    [PRIVORAAsyncResponse]
    public PRIVORAClubStatisticsData[] enemyClubStatisticsDatas;
    [PRIVORAAsyncResponse]
    public int battleRound = -99;

    public PRIVORAGuildMatchStatisticsWrapper()
    {
        route = "game.societyMatchHandler.getSocietyMatchStatistics";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
