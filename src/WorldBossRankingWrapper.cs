/*
 * Declares two world boss ranking requests: one returns WorldBossGuildInfo entries per guild and
 * the other WorldBossClubInfo entries per club. Neither overrides syncToMemory, so only the base
 * behaviour applies.
 */
using UnityEngine;

/**
 * 俱乐部世界Boss排行榜
 */
public class GetWorldBossGuildRank : SyncToMemoryObject
{
    [CCAsyncResponse]
    public WorldBossGuildInfo[] rankList;

    public GetWorldBossGuildRank()
    {
        route = "game.societyBossHandler.getWorldBossGuildRank";
    }
}


/**
 * 俱乐部世界Boss排行榜
 */
public class GetWorldBossClubRank : SyncToMemoryObject
{
    /// <summary>
    /// Same shape as GetWorldBossGuildRank, but on the club route and with club entries.
    /// </summary>
    [CCAsyncResponse]
    public WorldBossClubInfo[] rankList;

    public GetWorldBossClubRank()
    {
        route = "game.societyBossHandler.getWorldBossClubRank";
    }
}




public class WorldBossGuildInfo : CCAsyncNetEntity
{
    /// <summary>
    /// Apart from reward, every field in this class and in WorldBossClubInfo starts at -99 or
    /// string.Empty.
    /// </summary>
    [CCAsyncResponse]
    public ItemGroup reward;

    [CCAsyncResponse]
    public int societyId = -99;

    [CCAsyncResponse]
    public int rank = -99;

    [CCAsyncResponse]
    public string societyName = string.Empty;

    [CCAsyncResponse]
    public int societyBadgeId = -99;

    [CCAsyncResponse]
    public int score = -99;

    [CCAsyncResponse]
    public int goalNum = -99;

    [CCAsyncResponse]
    public int areaId = -99;
}


public class WorldBossClubInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public ItemGroup reward;

    [CCAsyncResponse]
    public int clubId = -99;

    [CCAsyncResponse]
    public int rank = -99;

    [CCAsyncResponse]
    public string clubName = string.Empty;

    [CCAsyncResponse]
    public int badgeId = -99;

    [CCAsyncResponse]
    public int borderId = -99;

    [CCAsyncResponse]
    public int winNum = -99;

    [CCAsyncResponse]
    public int areaId = -99;
}
