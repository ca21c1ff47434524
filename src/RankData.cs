/*
 * Defines request and response shapes for ranking, society, champion, red-pack, redeem-code and
 * recharge data, plus the row and element types those responses carry. Each SyncToMemoryObject
 * subclass sets a handler route string in its constructor and tags its fields with CCAsyncRequest,
 * CCAsyncResponse or both. Its syncToMemory override calls base.syncToMemory and, in some classes,
 * copies response fields onto the shared GM.current.playerClub object. Some overrides write to
 * playerClub before the base call, some after, and several only call the base. The
 * CCAsyncNetEntity classes are the element and nested types that fill those response fields.
 */
using UnityEngine;
using UniLinq;

/// <summary>
/// One ranking row, used both as the list element and as the self entry of
/// GetDifferentRankByTypeWrapper. Fields initialised to CCObj.default_int keep that value when not
/// assigned, while clubId, clubName and societyExp start at their type defaults.
/// </summary>
public class RankData : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int clubId;
    [CCAsyncResponse]
    public string clubName;
    /// <summary>
    /// Sort key for getRankDatasByRank, which orders rows by ascending rank.
    /// </summary>
    [CCAsyncResponse]
    public int rank = CCObj.default_int;
    [CCAsyncResponse]
    public int borderId = CCObj.default_int;
    [CCAsyncResponse]
    public int clubLevel = CCObj.default_int;
    [CCAsyncResponse]
    public int badgeId = CCObj.default_int;
	
	[CCAsyncResponse]
    public int cupNumbers = CCObj.default_int;
	[CCAsyncResponse]
    public int para1 = CCObj.default_int;
	[CCAsyncResponse]
    public int para2 = CCObj.default_int;
	[CCAsyncResponse]
    public int para3 = CCObj.default_int;
	[CCAsyncResponse]
    public int para4 = CCObj.default_int;
	[CCAsyncResponse]
    public int para5 = CCObj.default_int;
	[CCAsyncResponse]
    public int oldRankValue = CCObj.default_int;
	[CCAsyncResponse]
    public int rankType  = CCObj.default_int;
	[CCAsyncResponse]
    public int highest = CCObj.default_int;
	[CCAsyncResponse]
	public int societyHighest = CCObj.default_int;
	[CCAsyncResponse]
	public int societyExp;
	

}

/// <summary>
/// Society ranking row used for list, champion and selfInfo in GetSocietyRankWrapper and
/// GetSocietyWorldRankWrapper; rewards is a single ItemGroup rather than an array.
/// </summary>
public class SocietyRankData : CCAsyncNetEntity
{
    [CCAsyncResponse]
	public int societyExp;
	[CCAsyncResponse]
    public ItemGroup rewards;
	[CCAsyncResponse]
    public int rank = CCObj.default_int;
	[CCAsyncResponse]
    public string name = string.Empty;
	[CCAsyncResponse]
    public int borderId = CCObj.default_int;
	[CCAsyncResponse]
    public int societyHighest = CCObj.default_int;
	[CCAsyncResponse]
    public int para2 = CCObj.default_int;
	[CCAsyncResponse]
    public int para1 = CCObj.default_int;
	[CCAsyncResponse]
    public int champion = CCObj.default_int;
	[CCAsyncResponse]
    public string servername= string.Empty;
	[CCAsyncResponse]
    public int areaId = CCObj.default_int;
	[CCAsyncResponse]
    public int isApproval = CCObj.default_int;
}

/// <summary>
/// Career ranking row; GetCareerRankWrapper copies an array of these to playerClub.careerRankDatas,
/// and each row also carries a Lineup and a Card array.
/// </summary>
public class CareerRankData : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int clubId;
    [CCAsyncResponse]
    public string clubName;
    [CCAsyncResponse]
    public int rank = CCObj.default_int;
    [CCAsyncResponse]
    public int borderId = CCObj.default_int;
    [CCAsyncResponse]
    public int clubLevel = CCObj.default_int;
    [CCAsyncResponse]
    public int badgeId = CCObj.default_int;
	
	[CCAsyncResponse]
	public Lineup lineup;
	[CCAsyncResponse]
    public Card[] cards;
	[CCAsyncResponse]
	public CareerTopType careerTopType;
	[CCAsyncResponse]
	public int para1;
	[CCAsyncResponse]
    public System.DateTime passTime;
	[CCAsyncResponse]
    public int jerseyId;
	
}

/// <summary>
/// Element of RankRewardWrapper.array; the whole array is stored on playerClub under a field chosen
/// by the request type.
/// </summary>
public class RankRewardData : CCAsyncNetEntity
{
	[CCAsyncResponse]
    public int start;
	[CCAsyncResponse]
    public int end;
	[CCAsyncResponse]
    public ItemGroup itemGroupStr;
}



/// <summary>
/// Fetches reward tables for one ranking kind; type is sent in the request and then read again on
/// return to pick which playerClub field receives the array.
/// </summary>
public class RankRewardWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public RankRewardData[] array;
	[CCAsyncResponse, CCAsyncRequest]
    public int type;
	[CCAsyncResponse]
	public string startTime;
	[CCAsyncResponse]
	public string endTime;
	[CCAsyncRequest]
	public int activityId;
	[CCAsyncResponse]
	public int endTimeType;
	public RankRewardWrapper()
	{
		this.route = "game.rankHandler.getRankAward";
	}
	public override void syncToMemory()
    {
        base.syncToMemory();
		// The three time values go to the level-named playerClub fields for every type, so a
		// strength or guild fetch overwrites the level reward times too.
		GM.current.playerClub.levelRankRewordendTimeType = this.endTimeType;
		GM.current.playerClub.levelRankRewordStartTime = this.startTime;
		GM.current.playerClub.levelRankRewordEndTime = this.endTime;
        // A type outside the three RankRewardType cases matches no branch, so the array is dropped
        // while the time fields above are still replaced.
        switch ((RankRewardType)type)
        {
            case RankRewardType.RankRewardLevel:
                GM.current.playerClub.levelRankRewardData = this.array;
                break;
            case RankRewardType.RankRewardStrength:
                GM.current.playerClub.strengthRankRewardData = this.array;
                break;
            case RankRewardType.RankRewardGuild:
                GM.current.playerClub.guildRankRewardData = this.array;
                break;
        }
    }
}

/// <summary>
/// Fetches one ranking list by rankType, plus the caller's own row, and files both under
/// rankType-specific fields on playerClub.
/// </summary>
public class GetDifferentRankByTypeWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public RankData[] rankDatas;
	[CCAsyncResponse]
    public RankData selfRankData;

	[CCAsyncRequest]
    public int societyId;
	[CCAsyncRequest, CCAsyncResponse]
    public int rankType;
	
	public GetDifferentRankByTypeWrapper()
	{
		this.route = "game.rankHandler.getDifferentRankByType";
	}
	
	
    public override void syncToMemory()
    {
        base.syncToMemory();

        // Society and RankStrengthStart rows are sorted by rank before storing; every other listed
        // type stores rankDatas in the order received. The society case stores no self row, and an
        // unlisted rankType stores nothing at all.
        switch ((RankType)this.rankType)
        {
			case RankType.RankSociety:
                // getRankDatasByRank reorders rankDatas in place and returns the same array, so
                // this wrapper's own rankDatas field ends up sorted as well.
                GM.current.playerClub.LoadingSocietyList = this.getRankDatasByRank();
			break;
			
			case RankType.RankStrengthAll:
                GM.current.playerClub.rankStrengthAllDatas = this.rankDatas;
                GM.current.playerClub.rankStrengthAllSelfData = this.selfRankData;
			break;
			
			case RankType.RankStrengthStar:
                GM.current.playerClub.rankStrengthStarDatas = this.rankDatas;
                GM.current.playerClub.rankStrengthStarSelfData = this.selfRankData;
			break;
			
			case RankType.RankStrengthStart:
                GM.current.playerClub.rankStrengthStartDatas = this.getRankDatasByRank();
                GM.current.playerClub.rankStrengthStartSelfData = this.selfRankData;
			break;
			
			case RankType.RankArenaCupLastTime:
                GM.current.playerClub.rankArenaCupLastTimeDatas = this.rankDatas;
                GM.current.playerClub.rankArenaCupLastTimeSelfData = this.selfRankData;
			break;
			
			case RankType.RankArenaBigWinNow:
                GM.current.playerClub.rankArenaBigWinNowDatas = this.rankDatas;
                GM.current.playerClub.rankArenaBigWinNowSelfData = this.selfRankData;
			break;
			
			case RankType.RankArenaShootNow:
                GM.current.playerClub.rankArenaShootNowDatas = this.rankDatas;
                GM.current.playerClub.rankArenaShootNowSelfData = this.selfRankData;
			break;
			
			case RankType.RankArenaAssistNow:
                GM.current.playerClub.rankArenaAssistNowDatas = this.rankDatas;
                GM.current.playerClub.rankArenaAssistNowSelfData = this.selfRankData;
			break;
			
			case RankType.RankCarrerStar:
                GM.current.playerClub.rankCarrerStarDatas = this.rankDatas;
                GM.current.playerClub.rankCarrerStarSelfData = this.selfRankData;
			break;
			
			case RankType.RankCarrerEliteStar:
                GM.current.playerClub.rankCarrerEliteStarDatas = this.rankDatas;
                GM.current.playerClub.rankCarrerEliteStarSelfData = this.selfRankData;
			break;
			
			case RankType.RankTopicActive:
                GM.current.playerClub.rankTopicActiveDatas = this.rankDatas;
                GM.current.playerClub.rankTopicActiveSelfData = this.selfRankData;
			break;
			
			case RankType.RankCollectBadge:
                GM.current.playerClub.rankCollectBadgeDatas = this.rankDatas;
                GM.current.playerClub.rankCollectBadgeSelfData = this.selfRankData;
			break;
			
			case RankType.RankCollectCloth:
                GM.current.playerClub.rankCollectClothDatas = this.rankDatas;
                GM.current.playerClub.rankCollectClothSelfData = this.selfRankData;
			break;
			
			case RankType.RankCollectBoarder:
                GM.current.playerClub.rankCollectBoarderDatas = this.rankDatas;
                GM.current.playerClub.rankCollectBoarderSelfData = this.selfRankData;
			break;
			
			case RankType.RankSocietyActive:
                GM.current.playerClub.rankSocietyActiveDatas = this.rankDatas;
                GM.current.playerClub.rankSocietyActiveSelfData = this.selfRankData;
			break;

			default:
			break;
        }
    }

    /// <summary>
	/// 对基本排行数据进行从名次上排序
	/// </summary>
	public RankData[] getRankDatasByRank()
    {
        // Exchange sort into ascending rank, in place, with O(n²) comparisons. For ranks [3, 1,
        // 2]: i=0 swaps 3 and 1 giving [1, 3, 2], then 1 against 2 leaves it; i=1 swaps 3 and 2
        // giving [1, 2, 3]. An empty or one-element array skips the loops and returns unchanged; a
        // null rankDatas throws NullReferenceException at Length.
        int length = this.rankDatas.Length;
        for (int i = 0; i < length - 1; i++)
        {
            for (int j = i + 1; j < length; j++)
            {
                // Strict comparison, so rows with equal rank are not swapped with each other at
                // this step.
                if (this.rankDatas[i].rank > this.rankDatas[j].rank)
                {
                    RankData temp = this.rankDatas[i];
                    this.rankDatas[i] = this.rankDatas[j];
                    this.rankDatas[j] = temp;
                }
            }
        }
        return this.rankDatas;
    }
}

/// <summary>
/// Fetches a society's ranking list, champion and own entry; only applySocietyInfos is copied to
/// playerClub, assigned before base.syncToMemory runs and replacing any earlier value even when
/// null.
/// </summary>
public class GetSocietyRankWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public SocietyRankData[] list;
    [CCAsyncResponse]
    public SocietyRankData champion;
    [CCAsyncResponse]
    public SocietyRankData selfInfo;

    [CCAsyncRequest]
    public int societyId;

    [CCAsyncResponse]
    public ApplySocietyInfo[] applySocietyInfos;

    public GetSocietyRankWrapper()
    {
        this.route = "game.rankHandler.getSocietyRank";
    }

    public override void syncToMemory()
    {
        GM.current.playerClub.applySocietyInfos = this.applySocietyInfos;
        base.syncToMemory();
    }
}

/// <summary>
/// Same response shape as GetSocietyRankWrapper without applySocietyInfos; the override adds
/// nothing beyond the base call, so the results stay on the wrapper's fields.
/// </summary>
public class GetSocietyWorldRankWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public SocietyRankData[] list;
    [CCAsyncResponse]
    public SocietyRankData champion;
    [CCAsyncResponse]
    public SocietyRankData selfInfo;

    [CCAsyncRequest]
    public int societyId;
    public GetSocietyWorldRankWrapper()
    {
        this.route = "game.rankHandler.getSocietyWorldRank";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Requests four kinds of society point logs for one society through the society handler route;
/// nothing is copied to playerClub.
/// </summary>
public class GetSocietyPointLogById : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int societyId;
    [CCAsyncResponse]
    public SocietyRankLog[] worldRankPointLog;
    [CCAsyncResponse]
    public SocietyRankLog[] societyPointLog;
    [CCAsyncResponse]
    public SocietyRankLog[] societyMatchPointLog;
    [CCAsyncResponse]
    public SocietyRankLog[] societyWorldBossLog;

    public GetSocietyPointLogById()
    {
        this.route = "game.societyHandler.getSocietyPointLogById";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// One log line, shared by all four arrays in GetSocietyPointLogById. isBoss has no CCAsyncResponse
/// attribute, so it is not one of the tagged response fields and stays false unless set elsewhere.
/// </summary>
public class SocietyRankLog : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int id;
    [CCAsyncResponse]
    public string clubName;
    [CCAsyncResponse]
    public System.DateTime time;
    [CCAsyncResponse]
    public int point;
    public bool isBoss;
}

/// <summary>
/// 获取新排行榜
/// </summary>
public class GetWorldRankList : SyncToMemoryObject
{
    [CCAsyncResponse]
    public RankWorldListInfo[] list;
    //冠军排行
    [CCAsyncResponse]
    public RankWorldListInfo champion;
    //自己排行
    [CCAsyncResponse]
    public RankWorldListInfo selfInfo;

    [CCAsyncResponse]
    public int worldRank = CCObj.default_int;
    public GetWorldRankList()
    {
        this.route = "game.worldRankHandle.getWorldRankList";
    }

    public override void syncToMemory()
    {
        // worldRank is copied only when positive, so a zero or negative value keeps the player's
        // previous world rank.
        if (this.worldRank > 0) {
            GM.current.playerClub.worldRank = this.worldRank;
        }
        // Stored unconditionally, so a null list clears playerClub.LoadingWorldList; both writes
        // happen before base.syncToMemory.
        GM.current.playerClub.LoadingWorldList = this.list;
        base.syncToMemory();
    }
}

/// <summary>
/// Cross-server cup ranking with the same list, champion, selfInfo and worldRank shape as
/// GetWorldRankList, but rankType goes in the request and nothing is copied to playerClub.
/// </summary>
public class GetCrossCupRank : SyncToMemoryObject
{
    [CCAsyncResponse]
    public RankWorldListInfo[] list;
    //冠军排行
    [CCAsyncResponse]
    public RankWorldListInfo champion;
    //自己排行
    [CCAsyncResponse]
    public RankWorldListInfo selfInfo;

    [CCAsyncResponse]
    public int worldRank = CCObj.default_int;
    [CCAsyncRequest]
    public int rankType = CCObj.default_int;

    public GetCrossCupRank()
    {
        this.route = "game.worldRankHandle.getCrossCupRank";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Fetches a club's cup rank history as CrossRankLog entries for the given rankType; results stay
/// on logArray.
/// </summary>
public class GetCupRankLog : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int clubId;
    [CCAsyncResponse]
    public CrossRankLog[] logArray;
    [CCAsyncRequest]
    public int rankType = CCObj.default_int;

    public GetCupRankLog()
    {
        this.route = "game.worldRankHandle.getCupRankLog";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class CrossRankLog : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public System.DateTime matchTime;
    [CCAsyncResponse]
    public int matchRank;
    [CCAsyncResponse]
    public int score;
}

/// <summary>
/// Cross-server world ranking; after the base call the list feeds playerClub.SetWorldRankNumDic and
/// the fetch time is recorded.
/// </summary>
public class GetCrossWorldRank : SyncToMemoryObject
{
    [CCAsyncResponse]
    public RankWorldListInfo[] list;
    //冠军排行
    [CCAsyncResponse]
    public RankWorldListInfo champion;
    //自己排行
    [CCAsyncResponse]
    public RankWorldListInfo selfInfo;
    
    public GetCrossWorldRank() {
        this.route = "game.worldRankHandle.getCrossWorldRank";
    }

    public override void syncToMemory() {
        base.syncToMemory();
        GM.current.playerClub.SetWorldRankNumDic(list);
        // Stamped from the device's local clock via DateTime.Now, not from
        // playerClub.serverCurrentTime.
        GM.current.playerClub.lastRequestTime = System.DateTime.Now;
    }
}

/// <summary>
/// Entry type for the list, champion and selfInfo of GetWorldRankList, GetCrossCupRank and
/// GetCrossWorldRank; rewards holds RankWorldItem entries whose type, id and number are all
/// strings.
/// </summary>
public class RankWorldListInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int clubId = CCObj.default_int;
    [CCAsyncResponse]
    public int atAll = CCObj.default_int;
    [CCAsyncResponse]
    public string name;
    [CCAsyncResponse]
    public int rank = CCObj.default_int;
    [CCAsyncResponse]
    public int level = CCObj.default_int;
    [CCAsyncResponse]
    public int highest = CCObj.default_int;
    [CCAsyncResponse]
    public int badgeId = CCObj.default_int;
    [CCAsyncResponse]
    public int borderId = CCObj.default_int;
    [CCAsyncResponse]
    public int champion = CCObj.default_int;
    [CCAsyncResponse]
    public RankWorldItem[] rewards;
    [CCAsyncResponse]
    public int areaId = CCObj.default_int;
    [CCAsyncResponse]
    public string servername = ""; 

    /// <summary>
    /// Marked CCIgnore and not a response field, so it stays false unless client code sets it.
    /// </summary>
    [CCIgnore]
    public bool isSelf = false;

}

public class RankWorldItem : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string type;
    [CCAsyncResponse]
    public string id;
    [CCAsyncResponse]
    public string number;
}


/// <summary>
/// 获取新排行榜每个俱乐部历史排名
/// </summary>
public class GetWorldRankById : SyncToMemoryObject
{
    /// <summary>
    /// clubId is both sent and read back; scoreArray arrives as one string and the history as
    /// RankWordLog entries, and nothing is copied to playerClub.
    /// </summary>
    [CCAsyncResponse, CCAsyncRequest]
    public int clubId;
    [CCAsyncResponse]
    public string scoreArray;
    [CCAsyncResponse]
    public int champion;
    [CCAsyncResponse]
    public int atAll;
    [CCAsyncResponse]
    public RankWordLog[] logArray;
    [CCAsyncResponse]
    public int worldRank;

    public GetWorldRankById()
    {
        this.route = "game.worldRankHandle.getWorldRankById";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

public class RankWordLog : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int id;
    [CCAsyncResponse]
    public System.DateTime time;
    [CCAsyncResponse]
    public int ranking;
}

/// <summary>
/// Fetches a ranked club's lineup, keyed by rankClubId and rankType; the results stay on the
/// wrapper.
/// </summary>
public class GetRankClubInfoByIdWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int formationId;
    [CCAsyncResponse]
    public Card[] lineupInfo;
    [CCAsyncResponse]
    public int jerseyId;
    [CCAsyncResponse]
    public int captainCardId;
    [CCAsyncResponse]
    public int[] cardStartingIds;
    [CCAsyncRequest]
    public int rankClubId;
    [CCAsyncRequest]
    public int rankType;

    public GetRankClubInfoByIdWrapper()
    {
        this.route = "game.rankHandler.getRankClubInfoById";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Returns two lineups, main and guest, each as a Card array plus a RankLineUpData carrying
/// formation, captain, starting ids, coach and tactics.
/// </summary>
public class GetSocietyClubInfoByIdWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public Card[] lineupCards;
	[CCAsyncResponse]
	public Card[] lineupGuestCards;
	[CCAsyncResponse]
	public TotalCards[] tmpTotalCardList;
	[CCAsyncResponse]
	public CommonAttribute commonAttribute;
	[CCAsyncResponse]
	public RankLineUpData lineup;
	[CCAsyncResponse]
	public RankLineUpData lineupGuest;
	[CCAsyncRequest]
    public int societyClubId;
	
	public GetSocietyClubInfoByIdWrapper()
    {
        this.route = "game.societyHandler.getSocietyClubInfoById";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
	
	
} 

public class RankLineUpData : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int strength;
	[CCAsyncResponse]
	public int captainCardId;
	[CCAsyncResponse]
	public int formationId;
	[CCAsyncResponse]
	public int[] cardStartingIds;
	
	[CCAsyncResponse]
	public int coachId;
	[CCAsyncResponse]
	public FormationBuff tmpFormationBuff;
	[CCAsyncResponse]
    public TacticsAttackType newTacticsAttackId;
	[CCAsyncResponse]
    public TacticsDefenseType newTacticsDefendId;
}

public class GetCareerRankWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public CareerRankData[] rankDatas;
	[CCAsyncRequest]
    public int matchType;
	[CCAsyncRequest]
    public int careerSmallId;
	
	public GetCareerRankWrapper()
	{
		this.route = "game.rankHandler.getCareerRank";
	}
	
    public override void syncToMemory()
    {
		// A null rankDatas leaves playerClub.careerRankDatas as it was instead of clearing it; the
		// check runs before base.syncToMemory.
		if (rankDatas != null)
		{
			GM.current.playerClub.careerRankDatas = this.rankDatas;
		}
       
        base.syncToMemory();
    }
}

/// <summary>
/// Fetches current and all-time champion clubs and societies and copies them to playerClub, along
/// with the server time that ChampionData.isEffective compares against.
/// </summary>
public class GetAllKindsOfChampionsWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ChampionClub[] championClubs;
    [CCAsyncResponse]
    public ChampionSociety[] championSocietys;
	[CCAsyncResponse]
    public ChampionClub[] championAllClubs;
    [CCAsyncResponse]
    public ChampionSociety[] championAllSocietys;
    [CCAsyncResponse]
    public System.DateTime serverCurrentTime = CCObj.default_time;

    public GetAllKindsOfChampionsWrapper()
    {
        this.route = "game.rankHandler.getAllKindsOfChampions";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // championClubs and championSocietys are assigned even when null, unlike the two filtered
        // arrays below.
        GM.current.playerClub.championClubs = this.championClubs;
		GM.current.playerClub.championSocietys = this.championSocietys;
        if (championAllClubs!=null) {
        // Keeps only entries whose championType is 700 to 999, that is whose getChampionType
        // quotient is 7, 8 or 9; for example 701 and 912 pass, 650 and 1001 do not. A null array
        // leaves the previous playerClub value.
        GM.current.playerClub.championAllClubs = this.championAllClubs.Where(a=>a.championType<1000&&a.championType>=700).ToArray();
        }
        if (championAllSocietys!=null) {
        GM.current.playerClub.championAllSocietys = this.championAllSocietys.Where(a=>a.championType<1000&&a.championType>=700).ToArray();
        }
        // Written last, so isEffective checks made afterwards compare endTime with this fetch's
        // server time.
        GM.current.playerClub.serverCurrentTime = this.serverCurrentTime;
    }
}

/// <summary>
/// Base for ChampionClub and ChampionSociety. championType is read two ways: its hundreds part by
/// getChampionType and its remainder by getMonthType.
/// </summary>
public class ChampionData : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int championType = CCObj.default_int;
    [CCAsyncResponse]
    public string server = string.Empty;
    [CCAsyncResponse]
    public int areaId = CCObj.default_int;
    [CCAsyncResponse]
    public System.DateTime endTime = CCObj.default_time;
    [CCAsyncResponse]
    public ChampionType matchType;
    [CCAsyncResponse]
    public string tilte;
    /// <summary>
    /// Lookup table for newChampionType; it is not tagged as a response field, and each instance
    /// gets its own copy of the array.
    /// </summary>
    public int[] type = new int[] { 0, 12, 13, 14, 15, 10, 11, 7, 8, 9 };
   
    //配表类型转换
    public int newChampionType
    {
        get
        {
            // Indexes the table directly, so championType must be 0 to 9: 1 gives 12 and 7 gives
            // 7, while any value outside that range, such as 701, throws IndexOutOfRangeException.
            return type[championType];
        }
    }
    /// <summary>
    /// 判断是否有效
    /// </summary>
    /// <value><c>true</c> if is effective; otherwise, <c>false</c>.</value>
    [CCIgnore]
    public bool isEffective {
        get {
            if (championType != 0) {
                // Requires a nonzero championType, then passes if endTime is later than
                // playerClub.serverCurrentTime, or without any time check when championType is 7,
                // 8 or 9.
                if (this.endTime > GM.current.playerClub.serverCurrentTime || championType == 7 || championType == 8 || championType == 9)
                    return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 冠军类型2_1为杯赛冠军，2_2为超级杯冠军，2_3为冰雪挑战赛冠军型2_4为冰雪挑战赛冠军
    /// </summary>
    public CupMatchChampionsType getChampionType
    {
        get
        {
            int cType = 0;
            if (championType != CCObj.default_int)
            {
                // Integer division gives the hundreds part, e.g. 701 gives 7; when championType is
                // CCObj.default_int the result is 0.
                cType = championType / 100;
            }
            return (CupMatchChampionsType)cType;
        }
    }
    public int getMonthType
    {
        get
        {
            int cType =0;
            if (championType != CCObj.default_int)
            {
              // The remainder gives the lower two digits, e.g. 912 gives 12; CCObj.default_int
              // yields 0.
              cType = championType % 100;
            }
            return cType;
        }
    }

	
}

/// <summary>
/// Champion entry for a club, used for championClubs and championAllClubs.
/// </summary>
public class ChampionClub : ChampionData
{
    [CCAsyncResponse]
    public int clubId = CCObj.default_int;
    [CCAsyncResponse]
    public string clubName = string.Empty;
    [CCAsyncResponse]
    public int badgeId = CCObj.default_int;
    [CCAsyncResponse]
    public int borderId = CCObj.default_int;
}

/// <summary>
/// Champion entry for a society, with supportClubId alongside the society name.
/// </summary>
public class ChampionSociety : ChampionData
{
    [CCAsyncResponse]
    public string societyName = string.Empty;
    [CCAsyncResponse]
    public int supportClubId = CCObj.default_int;
}


/// <summary>
/// Table row for a recharge option read through CCTableCol columns; appId, name and the memo fields
/// are strings, the amounts and ids are ints.
/// </summary>
public class Recharge : CCTableEnity
{
    [CCTableCol]
    public string appId;
    [CCTableCol]
    public int diamond;
    [CCTableCol]
    public int rewardCount;
    [CCTableCol]
    public int firstLargess;
    [CCTableCol]
    public int price;
    [CCTableCol]
    public string name;
    [CCTableCol]
    public int resId;
    [CCTableCol]
    public string firstMemo;
    [CCTableCol]
    public string memo;
    [CCTableCol]
    public int typeId;
}

/// <summary>
/// 领取礼包码奖励
/// </summary>
public class RedeemCodeWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]//返回
    public ItemGroup itemGroupStr;
    [CCAsyncRequest]//参数
    public string redeemCode;
    public RedeemCodeWrapper()
    {
        this.route = "game.playerHandler.redeemCode";
    }
    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Fetches red-pack settings and limits for a society; maxDiamond starts at 300, unlike the other
/// numeric responses, which start at CCObj.default_int or zero.
/// </summary>
public class GetSocietyRedPackInfoWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public Society society;
    [CCAsyncResponse]
    public int maxWeekDiamond;
    [CCAsyncRequest]
    public int societyId = CCObj.default_int;

    [CCAsyncResponse]
    public int ratio = CCObj.default_int;
    [CCAsyncResponse]
    public int minNumber = CCObj.default_int;
    [CCAsyncResponse]
    public string defaultContent = string.Empty;
    [CCAsyncResponse]
    public int textMaxLength = CCObj.default_int;
    [CCAsyncResponse]
    public int sendNum = CCObj.default_int;
    [CCAsyncResponse]
    public int totalSendNum = CCObj.default_int;
	[CCAsyncResponse]
    public int maxDiamond = 300;
    public GetSocietyRedPackInfoWrapper()
    {
        this.route = "game.redPackHandler.getSocietyRedPackInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
/// <summary>
/// Creates a red pack from the request fields; redPackId is the only response field, and nothing is
/// copied to playerClub.
/// </summary>
public class CreateRedPackWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int[] clubIdArr;
    [CCAsyncRequest]
    public int clubId = CCObj.default_int;
    [CCAsyncRequest]
    public int societyId = CCObj.default_int;
    [CCAsyncRequest]
    public int societyMoney = CCObj.default_int;
    [CCAsyncRequest]
    public int packetNumber = CCObj.default_int;
    [CCAsyncRequest]
    public string content;
    [CCAsyncRequest]
    public int type = CCObj.default_int;
    [CCAsyncResponse]
    public int redPackId = CCObj.default_int;
    public CreateRedPackWrapper()
    {
        this.route = "game.redPackHandler.createRedPack";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// Plain holder with no base class and no request or response attributes, so it is not tied to any
/// route here.
/// </summary>
public class RedPackMsg
{
    public int redPackId;
    public int state;
    public int clubState;
    public string word;
    public int[] clubIdArr;
}
/// <summary>
/// Lists a society's red packs; after the base call the array replaces playerClub.redPacks, even
/// when null.
/// </summary>
public class FindRedPackBySocietyIdWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int clubId = CCObj.default_int;
    [CCAsyncRequest]
    public int societyId = CCObj.default_int;
    [CCAsyncResponse]
    public RedPack[] redPacks;

    public FindRedPackBySocietyIdWrapper()
    {
        this.route = "game.redPackHandler.findRedPackBySocietyId";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        GM.current.playerClub.redPacks = redPacks;
    }
}

/// <summary>
/// Red-pack entry of FindRedPackBySocietyIdWrapper.redPacks; createTime starts at
/// CCObj.default_time and most counts at CCObj.default_int.
/// </summary>
public class RedPack : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int worldRank;
	[CCAsyncResponse]
    public string sendClubName;
    [CCAsyncResponse]
    public string content;
	[CCAsyncResponse]
    public int state = CCObj.default_int;
    [CCAsyncResponse]
    public int clubState = CCObj.default_int;
    [CCAsyncResponse]
    public int badgeId = CCObj.default_int;
    [CCAsyncResponse]
    public int borderId = CCObj.default_int;
    [CCAsyncResponse]
    public int sendClubId = CCObj.default_int;
    [CCAsyncResponse]
    public int type = CCObj.default_int;
    [CCAsyncResponse]
    public int vipLevel = CCObj.default_int;
    [CCAsyncResponse]
    public int societyPrivilegeId = CCObj.default_int;
    [CCAsyncResponse]
    public System.DateTime createTime = CCObj.default_time;
    [CCAsyncResponse]
    public int totalDiamond = CCObj.default_int;
    [CCAsyncResponse]
    public int packetNumber = CCObj.default_int;
}
