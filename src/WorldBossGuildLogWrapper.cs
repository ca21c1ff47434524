/*
 * Declares a getGuildWorldBossLog request whose response is an array of GuildWorldBossLogInfo, one
 * per club, with match, goal, score, win, loss and experience counts. The class does not override
 * syncToMemory.
 */
using UnityEngine;

/**
 * 副本每一关的挑战记录
 */
public class GetGuildWorldBossLog : SyncToMemoryObject
{
    //返回
    [CCAsyncResponse]
    public GuildWorldBossLogInfo[] societyBossMatchLogArr;

    public GetGuildWorldBossLog()
    {
        route = "game.societyBossHandler.getGuildWorldBossLog";
    }
}


public class GuildWorldBossLogInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string clubName;

    [CCAsyncResponse]
    public int matchCount;

    [CCAsyncResponse]
    public int goalNum;

    [CCAsyncResponse]
    public int score;

    [CCAsyncResponse]
    public int winNum;

    [CCAsyncResponse]
    public int loseNum;

    [CCAsyncResponse]
    public int addExp;
}
