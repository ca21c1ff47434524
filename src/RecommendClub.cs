/*
 * A recommended club carrying name, look, highest rank, VIP and league levels, invited, world rank
 * and entry time; every field starts at -99, an empty string or CCObj.default_time.
 */
using System;

public class RecommendClub : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string name = string.Empty;

    [CCAsyncResponse]
    public int level = -99;

    [CCAsyncResponse]
    public int badgeId = -99;

    [CCAsyncResponse]
    public int borderId = -99;

    [CCAsyncResponse]
    public int highest = -99;

    [CCAsyncResponse]
    public int vipLevel = -99;

    [CCAsyncResponse]
    public int leagueMatchLevel = -99;

    [CCAsyncResponse]
    public int invited = -99;

    [CCAsyncResponse]
    public int worldRank = -99;//联赛世界排名
    [CCAsyncResponse]
    public DateTime enterGameTime = CCObj.default_time;//进入游戏时间
    /// <summary>
    /// Carries CCIgnore, unlike the fields above.
    /// </summary>
    [CCIgnore]
    public int haveWorldRank = -99; //是否有世界排名


    public RecommendClub() {}
}
