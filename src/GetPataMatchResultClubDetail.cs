/*
 * Retrieves match summaries from getPataMatchResultClubDetail as SuperArenaMeterClub entries. Each
 * entry pairs one club's badge, border, strength and kit with both sides' rankings and goals. The
 * sync does only the base work.
 */
using System;
using UnityEngine;
/// <summary>
/// 获取帕塔赛事比赛结果对阵摘要
/// </summary>
public class GetPataMatchResultClubDetail : SyncToMemoryObject
{
    [CCAsyncResponse]
    public SuperArenaMeterClub[] prePataMatchDetail;

    public GetPataMatchResultClubDetail()
    {
        route = "game.pataMatchHandler.getPataMatchResultClubDetail";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21829))
        {
            IFix.WrappersManagerImpl.GetPatch(21829).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}

public class SuperArenaMeterClub : CCAsyncNetEntity {
    [CCAsyncResponse]
    public int clubID;

    [CCAsyncResponse]
    public string clubName;

    [CCAsyncResponse]
    public int badgeId;

    [CCAsyncResponse]
    public int borderId;

    [CCAsyncResponse]
    public int strength;

    [CCAsyncResponse]
    public int jerseyId;

    [CCAsyncResponse]
    public int coachId;

    [CCAsyncResponse]
    public DateTime ctime;

    [CCAsyncResponse]
    public int npc;

    [CCAsyncResponse]
    public int homeClubID;

    /// <summary>
    /// The last five fields start at -99, while the earlier ints and ctime keep their type
    /// defaults, so only these five show -99 when unassigned.
    /// </summary>
    [CCAsyncResponse]
    public int ourRanking = -99;

    [CCAsyncResponse]
    public int enemyRanking = -99;

    [CCAsyncResponse]
    public int ourGoal = -99;

    [CCAsyncResponse]
    public int enemyGoal = -99;

    [CCAsyncResponse]
    public int insertId = -99;
}
