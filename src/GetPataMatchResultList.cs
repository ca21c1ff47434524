/*
 * Loads the pata battle record list from getPataMatchResultList as PataMeterClub entries and,
 * after the base sync, stores that array on GM.current.playerClub.pataMeterList. Each entry
 * describes one match with home and enemy ids, names, badges, borders, cup icons, strengths and
 * goals.
 */
using System;
using UnityEngine;
/// <summary>
/// 获取帕塔赛事战斗记录
/// </summary>
public class GetPataMatchResultList : SyncToMemoryObject
{
    [CCAsyncResponse]
    public PataMeterClub[] pataMatchResultList;

    public GetPataMatchResultList()
    {
        route = "game.pataMatchHandler.getPataMatchResultList";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21827))
        {
            IFix.WrappersManagerImpl.GetPatch(21827).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
        //比赛记录同步，以存放H5中，以便Title上使用
        if(pataMatchResultList != null)
        {
            // Only a non-null array replaces pataMeterList, so a null keeps the previous list,
            // while an empty array still replaces it. The same array reference is stored, not a
            // copy.
            GM.current.playerClub.pataMeterList = pataMatchResultList;
        }
    }
}

public class PataMeterClub : CCAsyncNetEntity {
    [CCAsyncResponse]
    public int resultId;

    [CCAsyncResponse]
    public int matchingFlag;

    [CCAsyncResponse]
    public int rankId;

    [CCAsyncResponse]
    public DateTime ctime;

    [CCAsyncResponse]
    public int homeClubId;

    [CCAsyncResponse]
    public int homeClubAreaId;

    [CCAsyncResponse]
    public int enemy;

    [CCAsyncResponse]
    public int enemyClubAreaId;

    [CCAsyncResponse]
    public int NpcId;

    /// <summary>
    /// homeGoal and enemyGoal start at -99, unlike the other ints here, so an unset score reads -99
    /// instead of 0.
    /// </summary>
    [CCAsyncResponse]
    public int homeGoal = -99;

    [CCAsyncResponse]
    public int enemyGoal = -99;

    [CCAsyncResponse]
    public string homeClubAreaName;

    [CCAsyncResponse]
    public string homeClubName;

    [CCAsyncResponse]
    public string enemyClubName;

    [CCAsyncResponse]
    public int homeClubBadgeId;

    [CCAsyncResponse]
    public int homeClubBorderId;

    [CCAsyncResponse]
    public int homeClubCupIconId;

    [CCAsyncResponse]
    public int homeClubStrength;

    [CCAsyncResponse]
    public int enemyClubBadgeId;

    [CCAsyncResponse]
    public int enemyClubBorderId;

    [CCAsyncResponse]
    public int enemyClubCupIconId;

    [CCAsyncResponse]
    public int enemyClubStrength;

    [CCAsyncResponse]
    public int homeOrAway;

    [CCAsyncResponse]
    public int insertId;
}
