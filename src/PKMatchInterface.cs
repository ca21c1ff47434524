using System;
using UnityEngine;
using IFix.Core;

/// <summary>
/// 请求PK赛对战赛程 单个元素
/// </summary>
public class PKMatchSchedulePlayerInfo : CCAsyncNetEntity
{
		/// <summary>
		/// The -99 defaults act as a "not received" marker, distinct from real ids and from the -1
		/// used elsewhere for "not set".
		/// </summary>
		[CCAsyncResponse]
    /// <summary>
    /// 俱乐部Id. 
    /// </summary>
    public int clubId = -99;

		[CCAsyncResponse]
    /// <summary>
    /// PKMATCH排行. 
    /// </summary>
    public int rank = -99;

		[CCAsyncResponse]
    /// <summary>
    /// 英雄名. 
    /// </summary>
    public string name = string.Empty;

		[CCAsyncResponse]
    /// <summary>
    /// 总战力. 
    /// </summary>
    public int strength = -99;

		[CCAsyncResponse]
    /// <summary>
    /// 俱乐部标志Id. 
    /// </summary>
    public int badgeId = -99;

		[CCAsyncResponse]
    /// <summary>
    /// 俱乐部边框Id. 
    /// </summary>
    public int borderId = -99;

    public PKMatchSchedulePlayerInfo()
    {
    }

}
/// <summary>
/// 发起挑战
/// </summary>
public class LaunchPKMatchChallenge : SyncToMemoryObject
{
		[CCAsyncResponse]
    /// <summary>
    /// 阵容信息 (只在发起挑战的时候返回，用于和新手教程的阵容进行同步). 
    /// </summary>
    public PKMatchTeam lineup;

		[CCAsyncResponse]
    /// <summary>
    /// 卡组信息 (只在发起挑战的时候返回，用于和新手教程的卡组进行同步). 
    /// </summary>
    public Card[] cards;

		[CCAsyncRequest]
    /// <summary>
    /// 对手俱乐部Id. 
    /// </summary>
    public int enemyClubId;

		[CCAsyncRequest]
    /// <summary>
    /// 对战赛程Id. 
    /// </summary>
    public int scheduleId;

		[CCAsyncResponse]
    /// <summary>
    /// 替补位置-1未设置 (教练优先级最高,展示优先级). 
    /// </summary>
    public int coachId = -99;

		[CCAsyncResponse]
    /// <summary>
    /// 主力队员(default:-1)(未设置) (已装备的队服id,无则为-1). 
    /// </summary>
    public int jerseyId = -99;

    public LaunchPKMatchChallenge()
    {
        // The route string selects the server handler, so it must stay in step with the server's
        // naming; renaming it breaks the request.
        route = "game.pkmatchHandler.challenge";

    }
		
		public override void syncToMemory()
    {
            // A registered hot patch for this method replaces the whole body, including the base
            // sync, and returns early; the lineup and card writes below then happen only if the
            // patch does them itself.
            if(IFix.WrappersManagerImpl.IsPatched(21406))
		{ IFix.WrappersManagerImpl.GetPatch(21406).__Gen_Wrap_2(this); return;} base.syncToMemory();
        // Lineup and cards come back only on the challenge reply, so a null field means "not sent"
        // and must leave the club's stored copy untouched rather than clear it.
        if (this.lineup != null)
        {
            GM.current.playerClub.PKMatchLineup = this.lineup;
        }
        if (this.cards != null)
        {
            GM.current.playerClub.PKMatchCards = this.cards;
        }
    
    }
		/// <summary>
		/// Calls only the base sync, with no patch check and no lineup or card writes.
		/// </summary>
		public void tpa()
    {
    base.syncToMemory();
    }
}
/// <summary>
/// 比赛结果提交
/// </summary>
public class LaunchPKMatchChallengeResult : SyncToMemoryObject
{
		[CCAsyncRequest]
    /// <summary>
    /// 客户进球数. 
    /// </summary>
    public int goal0;

		[CCAsyncRequest]
    /// <summary>
    /// 客户进球数. 
    /// </summary>
    public int goal1;

    /// <summary>
    /// OUR队伍比赛数据. 
    /// </summary>
    public MatchData our;

    /// <summary>
    /// THEIR队伍比赛数据. 
    /// </summary>
    public MatchData their;

		[CCAsyncRequest]
    /// <summary>
    /// detailResult. 
    /// </summary>
    public string detailResult;

		[CCAsyncRequest]
    /// <summary>
    /// scheduleId. 
    /// </summary>
    public int scheduleId;

		[CCAsyncRequest]
    /// <summary>
    /// discard. 
    /// </summary>
    public int discard;

    public LaunchPKMatchChallengeResult()
    {
        route = "game.pkmatchHandler.commitResult";
        // Both match data objects start non-null so callers can fill their fields without a null
        // check.
        our = new MatchData();
        their = new MatchData();
    }
		
		public override void syncToMemory()
    {
            // Same patch guard as the challenge reply, with its own patch id; each id must stay
            // unique to its method.
            if(IFix.WrappersManagerImpl.IsPatched(21407))
		{ IFix.WrappersManagerImpl.GetPatch(21407).__Gen_Wrap_2(this); return;} base.syncToMemory();
    }
		/// <summary>
		/// Calls only the base sync, with no patch check.
		/// </summary>
		public void tpb()
    {
    base.syncToMemory();
    }
}
/// <summary>
/// 结果补录
/// </summary>
public class SupplementPKMatchChallengeResult : LaunchPKMatchChallengeResult
{
    /// <summary>
    /// The base constructor runs first and sets the commit route; this one overrides it, so a
    /// back-filled result goes to the supplement handler with the same request fields.
    /// </summary>
    public SupplementPKMatchChallengeResult()
    {
        route = "game.pkmatchHandler.supplementPKMatchChallengeResult";
        our = new MatchData();
        their = new MatchData();
    }
}
/// <summary>
/// 获取详细比赛结果
/// </summary>
public class getDetailResult : SyncToMemoryObject
{
		[CCAsyncRequest]
    /// <summary>
    /// scheduleId. 
    /// </summary>
    public int scheduleId;

		[CCAsyncRequest]
    /// <summary>
    /// homeOrGuest. 
    /// </summary>
    public int homeOrGuest;

		[CCAsyncResponse]
    /// <summary>
    /// detailResult. 
    /// </summary>
    public string detailResult = string.Empty;

    public getDetailResult()
    {
        route = "game.pkmatchHandler.getDetailResult";

    }
}
/// <summary>
/// 某日战绩联赛排行榜(main) 
/// </summary>
public class GetWinGoldenAwardsDayRank : SyncToMemoryObject
{
		/// <summary>
		/// Stays null when the reply carries no list, so readers must check before iterating.
		/// </summary>
		[CCAsyncResponse]
    /// <summary>
    /// rankList. 
    /// </summary>
    public RankPKMatchListInfo[] rankList;

    public GetWinGoldenAwardsDayRank()
    {
        route = "game.pkmatchHandler.getWinGoldenAwardsDayRank";

    }
}
/// <summary>
/// 累计战绩联赛排行榜(main)
/// </summary>
public class GetWinGoldenAwardsSumRank : SyncToMemoryObject
{
		[CCAsyncResponse]
    /// <summary>
    /// rankList. 
    /// </summary>
    public RankPKMatchListInfo[] rankList;

    public GetWinGoldenAwardsSumRank()
    {
        route = "game.pkmatchHandler.getWinGoldenAwardsSumRank";

    }
}
/// <summary>
/// Same fields and -99 defaults as the schedule entry, plus the gold medal count that orders these
/// rankings.
/// </summary>
public class RankPKMatchListInfo : CCAsyncNetEntity
{
		[CCAsyncResponse]
    /// <summary>
    /// 俱乐部Id. 
    /// </summary>
    public int clubId = -99;

		[CCAsyncResponse]
    /// <summary>
    /// PKMATCH排行. 
    /// </summary>
    public int rank = -99;

		[CCAsyncResponse]
    /// <summary>
    /// 英雄名. 
    /// </summary>
    public string name = string.Empty;

		[CCAsyncResponse]
    /// <summary>
    /// 总战力. 
    /// </summary>
    public int strength = -99;

		[CCAsyncResponse]
    /// <summary>
    /// 俱乐部标志Id. 
    /// </summary>
    public int badgeId = -99;

		[CCAsyncResponse]
    /// <summary>
    /// 俱乐部边框Id. 
    /// </summary>
    public int borderId = -99;

		[CCAsyncResponse]
    /// <summary>
    /// 金牌数. 
    /// </summary>
    public int goldNum = -99;

    public RankPKMatchListInfo()
    {
    }

}
public class PlacementBallersWrapper : SyncToMemoryObject
{
		/// <summary>
		/// Sent as an int, not a bool: 1 for home, 0 for away.
		/// </summary>
		[CCAsyncRequest]
    /// <summary>
    /// 是否为主场(1:主场 0:客场). 
    /// </summary>
    public int homeOrGuest;

		[CCAsyncRequest]
    /// <summary>
    /// captainId. 
    /// </summary>
    public int captainId;

		[CCAsyncRequest]
    /// <summary>
    /// penaltyKickCardId. 
    /// </summary>
    public int penaltyKickCardId;

		[CCAsyncRequest]
    /// <summary>
    /// freeKickCardId. 
    /// </summary>
    public int freeKickCardId;

		[CCAsyncRequest]
    /// <summary>
    /// rightCornerKickCardId. 
    /// </summary>
    public int rightCornerKickCardId;

		[CCAsyncRequest]
    /// <summary>
    /// leftCornerKickCardId. 
    /// </summary>
    public int leftCornerKickCardId;

		[CCAsyncRequest]
    /// <summary>
    /// rightLineThrowCardId. 
    /// </summary>
    public int rightLineThrowCardId;

		[CCAsyncRequest]
    /// <summary>
    /// leftLineThrowCardId. 
    /// </summary>
    public int leftLineThrowCardId;

		[CCAsyncRequest]
    /// <summary>
    /// isAlreadyCopyLineup. 
    /// </summary>
    public int isAlreadyCopyLineup;

    public PlacementBallersWrapper()
    {
        route = "game.formationHandler.setBallerDuty";

    }
		
		/// <summary>
		/// Hot patch guard with its own id; a patch replaces the base sync entirely.
		/// </summary>
		public override void syncToMemory()
    {
            if(IFix.WrappersManagerImpl.IsPatched(21408))
		{ IFix.WrappersManagerImpl.GetPatch(21408).__Gen_Wrap_2(this); return;} base.syncToMemory();
    }
		public void tpc()
    {
    base.syncToMemory();
    }
}
[System.SerializableAttribute]
public class AccountData : CCAsyncNetEntity{
		[CCAsyncResponse]
        /// <summary>
        /// 手机唯一标识 
        /// </summary>
        public string imei;

		[CCAsyncResponse]
        /// <summary>
        /// 上次登入IP 
        /// </summary>
        public string lastIP;

		[CCAsyncResponse]
        /// <summary>
        /// 是否绑定 
        /// </summary>
        public bool isBind;

		[CCAsyncResponse]
        /// <summary>
        /// 登录次数 
        /// </summary>
        public int loginCount;

		[CCAsyncResponse]
        /// <summary>
        /// 渠道ID 
        /// </summary>
        public int channelId;


		/// <summary>
		/// Carries no route and no sync override; it only holds account fields filled from a
		/// response.
		/// </summary>
		public AccountData():base(){
		}
	}
