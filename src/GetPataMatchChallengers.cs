/*
 * Asks the getPataMatchChallengers route for the clubs on one layer and holds them as
 * PataChallengersListClubListInfo entries. PataChallengersListInfo bundles such a club list with
 * box and gift item groups and receive and lock flags for one layer. The sync does only the base
 * work, so nothing is copied into playerClub.
 */
using UnityEngine;

/// <summary>
/// 获取帕塔赛事挑战者列表
/// </summary>
public class GetPataMatchChallengers : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int layer;//关卡层数    

    [CCAsyncResponse]
    public PataChallengersListClubListInfo[] clubList;


    public GetPataMatchChallengers()
    {
        route = "game.pataMatchHandler.getPataMatchChallengers";
    }

    public override void syncToMemory()
    {
        if (IFix.WrappersManagerImpl.IsPatched(21826))
        {
            IFix.WrappersManagerImpl.GetPatch(21826).__Gen_Wrap_2(this);
            return;
        }
        base.syncToMemory();
    }
}

/// <summary>
/// This is a per-layer record: layer starts at -99, while isReceive and isLock start at 0.
/// </summary>
public class PataChallengersListInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public ItemGroup boxItemGroup;

    [CCAsyncResponse]
    public ItemGroup giftItemGroup;

    [CCAsyncResponse]
    public int isReceive;

    [CCAsyncResponse]
    public int layer = -99;

    [CCAsyncResponse]
    public int isLock;

    [CCAsyncResponse]
    public PataChallengersListClubListInfo[] clubList;

}
public class PataChallengersListClubListInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string name;

    /// <summary>
    /// Every int in this class starts at -99, so a field that was never assigned reads as -99
    /// rather than 0.
    /// </summary>
    [CCAsyncResponse]
    public int ranking = -99;

    [CCAsyncResponse]
    public string clubAreaName;

    [CCAsyncResponse]
    public int clubId = -99;

    [CCAsyncResponse]
    public int badgeId = -99;

    [CCAsyncResponse]
    public int borderId = -99;

    [CCAsyncResponse]
    public int strength = -99;

    [CCAsyncResponse]
    public int clothId = -99;

    [CCAsyncResponse]
    public int coachId = -99;

    [CCAsyncResponse]
    public int npc = -99;

    [CCAsyncResponse]
    public int locking = -99;

    [CCAsyncResponse]
    public int clubAreaId = -99;

}
