/*
 * One member club of a society, the element type of Society.clubs, with look, rank, privilege,
 * contribution totals, spending, last online time and levels.
 */
using System;

public class SocietyClub : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string name;//名称

    [CCAsyncResponse]
    public int level;//等级

    [CCAsyncResponse]
    public int badgeId;//球队徽章id

    [CCAsyncResponse]
    public int borderId;//球队相框id

    [CCAsyncResponse]
    public int highest;//赛区排名

	[CCAsyncResponse]
	public SocietyPrivilege societyPrivilegeId;   //          球队公会职位
	/// <summary>
	/// LendCardWrapper adds to this value on the client after a card is lent.
	/// </summary>
	[CCAsyncResponse]
	public int allSocietySum;   //          赛区累计保卷数
	[CCAsyncResponse]
	public float allSocietySumPercent;   //          排名前俱乐部公会贡献数的百分比
	[CCAsyncResponse]
	public int worldRank;   //          联赛世界排名
	[CCAsyncResponse]
	public int weekDiamond;   //          消费钻石数量
	/// <summary>
	/// From here on, fields default to CCObj.default_time or -99; the fields above start at zero or
	/// null.
	/// </summary>
	[CCAsyncResponse]
	public DateTime recentlyOnlineTime = CCObj.default_time;   //          球队最近在线时间
    [CCAsyncResponse]
    public int activenessTimes = -99;//成员活跃度
    [CCAsyncResponse]
    public int leagueLevel = -99;

    [CCAsyncResponse]
    public int vipLevel = -99;

    [CCIgnore]
    public int haveWorldRank = -99; //是否有世界排名

    public SocietyClub() {}
}
