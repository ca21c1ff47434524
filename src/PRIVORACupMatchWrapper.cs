/*
 * Request and response wrappers for the cup match handler routes. Each constructor sets route;
 * fields tagged PRIVORAAsyncRequest are sent, and fields tagged PRIVORAAsyncResponse receive the
 * reply. Wrappers that override syncToMemory call the base first, then copy selected reply fields
 * onto DFCGM.current.PRIVORAPlayerClub. Some copy only when the reply set the field, others copy
 * unconditionally.
 */
using System;

public class getCupStatusWrapper:PRIVORASyncToMemoryObject {
	[PRIVORAAsyncRequest]
	public int matchId;

	/*
	 * 青训奖励
	 */
	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup[] Reward;
   
	/*
	 * 当前区域条件
	 */
	[PRIVORAAsyncResponse]
	public PRIVORACupMatchConditionsInfo[] requires;
   
	/*
	 * requires转换为一条ItemGroup，
	 * 为了方便以前使用ItemGroup作为赛事参赛条件的代码复用
	 */
	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup moneyRequires;


	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup specialItem;

	[PRIVORAAsyncResponse]
	public PRIVORAGameMatchType matchType;

	/// <summary>
	/// Starts at -99, a value kept until something assigns the field.
	/// </summary>
	[PRIVORAAsyncResponse]
	public int startRound = -99;   

	public getCupStatusWrapper () {
		route = "game.matchHandler.getCupStatus";
	}

	public override void syncToMemory ()
	{
		base.syncToMemory ();

		// Copied without a check, so the club's matchType always takes this wrapper's value.
		DFCGM.current.PRIVORAPlayerClub.matchType = matchType;
	}
}

public class getAllCupMatchInfoWrapper:PRIVORASyncToMemoryObject {

	/*
	 * 魅力杯基础信息
	 */
	[PRIVORAAsyncResponse]
	public PRIVORACupMatchInfo[] allMatchBaseInfo;

	/*
	 * 当前服务器时间
	 */
	[PRIVORAAsyncResponse]
	public DateTime serverCurrentTime = PRIVORAObj.default_time;

	public getAllCupMatchInfoWrapper () {
		route = "game.matchHandler.getAllCupMatchInfo";
	}

	public override void syncToMemory ()
	{
		base.syncToMemory ();

		// default_time acts as a "not sent" marker: the club's server time is overwritten only
		// when the field differs from it.
		if (serverCurrentTime != PRIVORAObj.default_time) {
			DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
		}
	}
}

public class getCupMatchInfoWrapper:PRIVORASyncToMemoryObject {
    [PRIVORAAsyncRequest]
    public int matchId;

    [PRIVORAAsyncResponse]
    public PRIVORACupMatchSetting cupMatchSetting;

    [PRIVORAAsyncResponse]
    public string ChampionName;

    public getCupMatchInfoWrapper () {
		route = "game.matchHandler.getCupMatchInfo";
	}

	public override void syncToMemory ()
	{
		base.syncToMemory ();

		// A null setting leaves the club's previous cupMatchSetting in place.
		if (cupMatchSetting != null) {
			DFCGM.current.PRIVORAPlayerClub.cupMatchSetting = cupMatchSetting;
		}
	}
}

public class getMyCupGroupWrapper:PRIVORASyncToMemoryObject {
	[PRIVORAAsyncRequest]
	public int matchId;

	[PRIVORAAsyncResponse]//魅力杯要求同一组的球队id
	public int[] myGroup;

	public getMyCupGroupWrapper () {
		route = "game.matchHandler.getMyCupGroup";
	}
}

/// <summary>
/// Wraps a single DateTime as a net entity so allRoundTime can be received as an array of entities.
/// </summary>
public class DateTimes:PRIVORAAsyncNetEntity{
	/*
	 * 时间
	 */
	[PRIVORAAsyncResponse]
	public DateTime dateTime;

}

public class getTimeRewardWrapper:PRIVORASyncToMemoryObject {
	[PRIVORAAsyncRequest]
	public int matchId;

	/*
	 * 魅力杯信息
	 */
	[PRIVORAAsyncResponse]
	public PRIVORAGameMatchType matchType;

	/*
	 * 所有开赛时间
	 */
	[PRIVORAAsyncResponse]
	public DateTimes[] allRoundTime;

	/*
	 * 获胜奖励
	 */
	[PRIVORAAsyncResponse]
	public PRIVORAItemGroup[] winAwards;

	/// <summary>
	/// Same -99 starting value as getCupStatusWrapper.startRound.
	/// </summary>
	[PRIVORAAsyncResponse]
	public int startRound = -99;   

	public getTimeRewardWrapper () {
		route = "game.matchHandler.getTimeReward";
	}
}

/// <summary>
/// 获取小组积分榜请求
/// </summary>
public class getGroupInfoWrapper:PRIVORASyncToMemoryObject {
	[PRIVORAAsyncRequest]
	public int matchId;

	/// <summary>
	/// round and group are sent together with matchId to select one group table.
	/// </summary>
	[PRIVORAAsyncRequest]
	public int round;

	[PRIVORAAsyncRequest]
	public int group;

	/// <summary>
	/// 积分榜
	/// </summary>
	[PRIVORAAsyncResponse]
	public PRIVORACupMatchGroup[] cupGroupInfo;

	/// <summary>
	/// 1.已报名且再准备阶段，2为可报名未报名的（已报名未在准备阶段）3为当前时间不能报名
	/// </summary>
	[PRIVORAAsyncResponse]
	public int status;

	/// <summary>
	/// 魅力杯整体信息
	/// </summary>
	[PRIVORAAsyncResponse]
	public PRIVORAGameMatchType matchType;

	public getGroupInfoWrapper () {
		route = "game.matchHandler.getGroupInfo";
	}

	public override void syncToMemory ()
	{
		base.syncToMemory ();

		// Unconditional copy, as in getCupStatusWrapper.
		DFCGM.current.PRIVORAPlayerClub.matchType = matchType;

	}
}

/// <summary>
/// 心战榜响应
/// </summary>
public class getCupMatchLogDetailedInfo:PRIVORASyncToMemoryObject {
	/// <summary>
	/// 主动发起请求数据，魅力杯id
	/// </summary>
	[PRIVORAAsyncRequest]
	public int matchId;

	/// <summary>
	/// 主动发起请求数据，轮编号
	/// </summary>
	[PRIVORAAsyncRequest]
	public int round;

	/// <summary>
	/// 主动发起请求数据，预留字段 分组编号
	/// </summary>
	[PRIVORAAsyncRequest]
	public int group;
	/// <summary>
	/// 心战列表
	/// </summary>
	[PRIVORAAsyncResponse]
	public PRIVORAResultLogClubInfo[] resultLogClubInfos;

	/// <summary>
	/// 1.已报名且再准备阶段，2为可报名未报名的（已报名未在准备阶段）3为当前时间不能报名
	/// </summary>
	[PRIVORAAsyncResponse]
	public int status;

	/// <summary>
	/// No syncToMemory override here, so this class copies nothing onto the club.
	/// </summary>
	public getCupMatchLogDetailedInfo () {
		route = "game.matchHandler.getCupMatchLogDetailedInfo";
	}
}

public class getCupMatchLogClubInfo:PRIVORASyncToMemoryObject {
	/// <summary>
	/// 主动求请求数据，魅力杯id
	/// </summary>
	[PRIVORAAsyncRequest]
	public int matchId;

	/// <summary>
	///  主动求请求数据，轮编号
	/// </summary>
	[PRIVORAAsyncRequest]
	public int round;

	/// <summary>
	///  主动求请求数据，预留字段 分组编号
	/// </summary>
	[PRIVORAAsyncRequest]
	public int group;

	/// <summary>
	///  主动求请求数据，魅力杯对战id
	/// </summary>
	[PRIVORAAsyncRequest]
	public int logClubId;

	[PRIVORAAsyncResponse]
	public PRIVORAArenaClub matchClub;

	public getCupMatchLogClubInfo () {
		route = "game.matchHandler.getCupMatchLogClubInfo";
	}
}
