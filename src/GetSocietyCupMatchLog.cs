//梦境消息//查询公会巅峰赛日志（响应）
using System;

public class GetSocietyCupMatchLog : SyncToMemoryObject
{
    [CCAsyncResponse]
    public CupMatchGuildLog[] guildMatchLogs; //公会巅峰赛日志
    [CCAsyncRequest]
    public int matchId;//杯赛Id

    public GetSocietyCupMatchLog()
    {
        route = "game.societyCupMatchHandler.getSocietyCupMatchLog";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}

/// <summary>
/// One entry of the log, used for guildMatchLogs. myClub and oppositeClub use CupMatchGuildLogClub.
/// </summary>
public class CupMatchGuildLog : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int logId = -99; //日志记录Id
    [CCAsyncResponse]
    public CupMatchGuildLogClub myClub; //我方俱乐部信息
    /// <summary>
    /// myScore and oppositeScore default to 0, so a missing score reads as a real zero.
    /// </summary>
    [CCAsyncResponse]
    public int myScore; //我方分数
    [CCAsyncResponse]
    public CupMatchGuildLogClub oppositeClub; // 敌方俱乐部信息
    [CCAsyncResponse]
    public int oppositeScore; //敌方分数
    /// <summary>
    /// Starts at CCObj.default_time, the same marker the getAll wrappers compare against before
    /// copying a server time.
    /// </summary>
    [CCAsyncResponse]
    public DateTime recordTime = CCObj.default_time; //记录时间	
    [CCAsyncResponse]
    public int cupVary; //调用	枚举ID表leagueChange
    [CCAsyncResponse]
    public int homeOrGuest = -99; //我方主客场 1：主场，2：客场
    /// <summary>
    /// Starts at 0, not -99 like logId and homeOrGuest, so a missing round cannot be told apart
    /// from round 0.
    /// </summary>
    [CCAsyncResponse]
    public int leagueMatchRound = 0; //当前回合
}
