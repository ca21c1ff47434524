/*
 * Requests match-ready info for a teamId and, on sync, writes both sides onto the player club. The
 * opponent is stored as returned. The player's own side is a PRIVORAMatchSociety that
 * CreateMatchSociety builds from the local society plus this response's rank, score and result.
 * The wait time and join state are copied only when they differ from their defaults.
 */
using UnityEngine;
using System;
using UniLinq;

public class PRIVORAGetSocietyMatchReadyInfoWrapper : PRIVORASyncToMemoryObject
{
    // request:
    [PRIVORAAsyncRequest]
    public int teamId;

    // response:
    [PRIVORAAsyncResponse]
    public PRIVORAMatchSociety oppositeSociety;
    [PRIVORAAsyncResponse]
    public int[] myResult;
    [PRIVORAAsyncResponse]
    public int mySocietyRank = -99;
    [PRIVORAAsyncResponse]
    public int mySocietyScore = -99;
    [PRIVORAAsyncResponse]
    public DateTime fightStartTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public DateTime fightEndTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int isWin = -99;
    [PRIVORAAsyncResponse]
    public DateTime waitMatchBeginTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int waitJoinState = -99;

    public PRIVORAGetSocietyMatchReadyInfoWrapper()
    {
        route = "game.societyMatchHandler.getSocietyMatchReadyInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // A null opponent keeps whatever oppositeSociety was stored before.
        if (oppositeSociety != null)
        {
            DFCGM.current.PRIVORAPlayerClub.oppositeSociety = oppositeSociety;
        }

        // Rebuilt on every sync, without any check. The player club's society must be set before
        // this runs, because CreateMatchSociety reads its fields directly.
        DFCGM.current.PRIVORAPlayerClub.mySociety = CreateMatchSociety(DFCGM.current.PRIVORAPlayerClub.society);

        // default_time here and -99 below mean the value was not received, so the stored value is
        // kept.
        if (waitMatchBeginTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.waitMatchBeginTime = waitMatchBeginTime;
        }

        if (waitJoinState != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.waitJoinState = waitJoinState;
        }
    }

    /// <summary>
    /// Copies id, name, supportClubId and societyMoney from the local society. Rank, score, result
    /// and teamId come from this wrapper's fields, so they stay -99 or null when the response
    /// lacked them.
    /// </summary>
    private PRIVORAMatchSociety CreateMatchSociety(PRIVORASociety society)
    {
        PRIVORAMatchSociety matchSociety = new PRIVORAMatchSociety();
        matchSociety.id = society.id;
        matchSociety.name = society.name;
        matchSociety.supportClubId = society.supportClubId;
        // The first club with Leader privilege supplies leaderName. If no club has it, leaderName
        // keeps its empty default.
        PRIVORASocietyClub leaderClub = Enumerable.FirstOrDefault<PRIVORASocietyClub>(society.clubs, a => a.societyPrivilegeId == PRIVORASocietyPrivilege.Leader);
        if (leaderClub != null)
        {
            matchSociety.leaderName = leaderClub.name;
        }
        matchSociety.societyMoney = society.societyMoney;
        matchSociety.societyRank = mySocietyRank;
        matchSociety.teamId = teamId;
        matchSociety.societyScore = mySocietyScore;
        matchSociety.result = myResult;
        return matchSociety;
    }

    /// <summary>
    /// Only an isWin of 1 counts as a win for the player. isOppositeWin is the plain negation, so
    /// it is also true for 0 or the -99 default.
    /// </summary>
    public bool isMyWin { get { return isWin == 1; } }
    public bool isOppositeWin { get { return isWin != 1; } }
}
