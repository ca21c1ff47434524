/*
 * Holds one club's application to join a society; Society.applyInfos is an array of these. The -99
 * and CCObj.default_time defaults are the same markers the wrappers test before copying a value.
 */
using System;

public class ApplySocietyInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int societyId;//公会Id

    [CCAsyncResponse]
    public int leagueLevel = -99;//联赛等级
    [CCAsyncResponse]
    public int worldRank = -99;//联赛世界排名
    [CCAsyncResponse]
    public int vipLevel = -99;//VIP等级
    [CCAsyncResponse]
    public DateTime enterGameTime = CCObj.default_time;//进入游戏时间

    /// <summary>
    /// Carries CCIgnore instead of CCAsyncResponse, unlike its neighbours.
    /// </summary>
    [CCIgnore]
    public int haveWorldRank = -99; //是否有世界排名
	/// <summary>
	/// Has no initializer, so it starts at DateTime's default value rather than CCObj.default_time.
	/// </summary>
	[CCAsyncResponse]
	public DateTime applyExpireTime;   //          球队是否可以申请公会
    [CCAsyncResponse]
    public int badgeId;//头像

    [CCAsyncResponse]
    public int borderId; //头像框

    [CCAsyncResponse]
    public string name;//球队名称

    [CCAsyncResponse]
    public int level;//球队等级

    [CCAsyncResponse]
    public int state;//申请状态

    [CCAsyncResponse]
    public int highest;//赛区排名

    [CCAsyncResponse]
    public int supportClubId;//支持俱乐部球队ID

    public ApplySocietyInfo() { }
}
