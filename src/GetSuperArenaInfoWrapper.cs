using System;

/// <summary>
/// Reads the ladder tournament state: the phase (openState 1 before opening, 2 battling, 3 closing,
/// 4 closed) with its times, the player's standing, attempts and prices, and the buff and reward
/// multiple of each battle type.
/// </summary>
public class GetSuperArenaInfoWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int openState;
    [CCAsyncResponse]
    public DateTime serverCurrentTime = default_time;
    [CCAsyncResponse]
    public DateTime openTime = default_time;
    [CCAsyncResponse]
    public DateTime battleEndTime = default_time;
    [CCAsyncResponse]
    public DateTime closeTime = default_time;
    [CCAsyncResponse]
    public DateTime nextSuperArenaMatchTime = default_time;
    [CCAsyncResponse]
    public int myStrength;
    [CCAsyncResponse]
    public int myRank;
    [CCAsyncResponse]
    public int myGrade;
    [CCAsyncResponse]
    public int battleTime;
    [CCAsyncResponse]
    public int freeBattleTime;
    [CCAsyncResponse]
    public int buyBattleTime;
    [CCAsyncResponse]
    public int totalBattleTime;
    [CCAsyncResponse]
    public int buyDiamondCost;
    [CCAsyncResponse]
    public int resetDiamondCost;
    [CCAsyncResponse]
    public int resetVipLimit;
    [CCAsyncResponse]
    public int[] buffs;
    [CCAsyncResponse]
    public int[] multiples;

    public GetSuperArenaInfoWrapper()
    {
        route = "game.superArenaHandler.getSuperArenaInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (serverCurrentTime != default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
    }
}
