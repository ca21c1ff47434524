/*
 * Reads the society match status, including opening and round timing, stage and teams. On sync it
 * updates the player club's server time and turns curRound into the round string through
 * getCapitalizationNum. isMatching scans the teams for any whose curStage passes a fixed test.
 */
using UnityEngine;
using System;

using UniLinq;

public class PRIVORAGetSocietyMatchStatusWrapper : PRIVORASyncToMemoryObject
{
    // response:
    [PRIVORAAsyncResponse]
    public int open;
    [PRIVORAAsyncResponse]
    public DateTime openTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public DateTime serverTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int curRound = -99;
    [PRIVORAAsyncResponse]
    public DateTime beginTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public DateTime endTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public PRIVORAGuildMatchStage stage;
    [PRIVORAAsyncResponse]
    public PRIVORASocietyMatchTeam[] teams;
    /// <summary>
    /// Carries no attribute, unlike its neighbours, and is set only by syncToMemory from curRound.
    /// </summary>
    public string round;
    [PRIVORAAsyncResponse]
    public float costConstant = -99;
    /// <summary>
    /// minReputationPoint and totalSelectNumber start at 30000 and 7 rather than -99.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int minReputationPoint = 30000;
    [PRIVORAAsyncResponse]
    public int totalSelectNumber = 7;
    
    public PRIVORAGetSocietyMatchStatusWrapper()
    {
        route = "game.societyMatchHandler.getSocietyMatchStatus";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // Server time is stored, and SetTimeDifference run, only when serverTime differs from
        // default_time. The round string is set afterwards even when curRound is still -99.
        if (serverTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverTime;
            DFCGM.current.PRIVORAPlayerClub.SetTimeDifference();
        }

        // round
        round = DFCGM.current.PRIVORAPlayerClub.getCapitalizationNum(curRound);
    }

    /// <summary>
    /// Returns true at the first team whose curStage is above 2 and not 6, for example 3 to 5 or 7
    /// and up. Null or empty teams, or teams that are all at 2 or below or at 6, return false.
    /// </summary>
    public bool isMatching()
    {
        if (teams != null && teams.Length != 0)
        {
            for (int i = 0, max = teams.Length; i < max; ++ i)
            {
                if (teams[i].curStage > 2 && teams[i].curStage != 6)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
