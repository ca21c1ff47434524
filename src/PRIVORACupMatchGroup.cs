/*
 * Declares the data classes that carry cup match, champion, friend, chat, ranking, buff and table
 * rows, plus comparers and a few small helpers. Most classes are only fields, marked as response
 * fields, request fields or table columns. The classes with logic are these: PRIVORAChampionData
 * decodes its packed championType, and the three lineup subclasses look up card ids in card lists
 * on DFCGM.current.PRIVORAPlayerClub. The comparer classes set sort orders, PRIVORARangeData draws
 * and clamps values inside its range, and PRIVORASevenDays builds its item group on first access
 * and caches it. The only shared state read here is DFCGM.current.PRIVORAPlayerClub, used by
 * isEffective and the card lookups.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

using UnityEngine;
using SimpleJson;
using LitJson;

/// <summary>
/// One group entry in a cup match; the club, rank, tactical and mark fields start at -99, the value
/// PRIVORAChampionData checks as unset.
/// </summary>
public class PRIVORACupMatchGroup : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public string name;
    [PRIVORAAsyncResponse]
    public int borderId;
    [PRIVORAAsyncResponse]
    public int badgeId;
    [PRIVORAAsyncResponse]
    public int rankLevel;
     [PRIVORAAsyncResponse]
    public int clubId = -99;
    [PRIVORAAsyncResponse]
    public int rank = -99;
    [PRIVORAAsyncResponse]
    public int tactical = -99;
    [PRIVORAAsyncResponse]
    public int mark = -99;
}
/// <summary>
/// Whether a cup match challenge is allowed, with canChallenge and reason kept as raw ints.
/// </summary>
public class PRIVORACupMatchConditions : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int canChallenge;
    [PRIVORAAsyncResponse]
    public int reason;

}
/// <summary>
/// One entry condition; min and max are strings, and qualified starts at -99 until a value is set.
/// </summary>
public class PRIVORACupMatchConditionsInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public string name;
    [PRIVORAAsyncResponse]
    public string min;
    [PRIVORAAsyncResponse]
    public string max;
    [PRIVORAAsyncResponse]
    public int qualified = -99;
}


/// <summary>
/// State of one cup match; ints start at -99, the name starts empty and the dates start at
/// PRIVORAObj.default_time until values are set.
/// </summary>
public class PRIVORACupMatchInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public PRIVORAGameMatchType matchType;

    [PRIVORAAsyncResponse]
    public int matchId = -99;
    [PRIVORAAsyncResponse]
    public string cupMatchName = "";
    [PRIVORAAsyncResponse]
    public int openState = -99;
    [PRIVORAAsyncResponse]
    public int cupMatchBigStage = -99;
    [PRIVORAAsyncResponse]
    public int signUpState = -99;
    [PRIVORAAsyncResponse]
    public System.DateTime cupMatchLaunchDate = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public System.DateTime cupMatchCloseDate = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public System.DateTime championResultDate = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int matchTypeId = -99;
    [PRIVORAAsyncResponse]
    public int startRound = -99;
    [PRIVORAAsyncResponse]
    public int curRound = -99;
}

public class PRIVORACupMatchRewardInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public string contexts;

}
/// <summary>
/// Champion title record; its derived properties read championType, which packs a category and a
/// month level into one int.
/// </summary>
public class PRIVORAChampionData : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public PRIVORAChampionType matchType;
    /// <summary>
    /// Worked case for the packing: 202 gives getChampionType 2 (202 / 100) and getMonthType 2 (202
    /// % 100); 300 gives 3 and 0.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int championType = -99;//格式级别+年月值(1 Z级) 200 现役体系  201昨日体系 202本月体系  300杯赛冠军  400评选 501昨日鼓舞 502本月鼓舞 600 荣耀 1200 2级现役
    [PRIVORAAsyncResponse]
    public string tilte;
    [PRIVORAAsyncResponse]
    public string server = string.Empty;

    /// <summary>
    /// Marked ignore, so it is computed on read from championType, endTime and the server time on
    /// the current player club, not filled from a response.
    /// </summary>
    [PRIVORAIgnore]
    public bool isEffective
    {
        get
        {
            // True when championType is nonzero and either endTime is still after the server's
            // current time or championType is 7, 8 or 9, which count as effective whatever endTime
            // holds; the default -99 is nonzero, so only the time test decides for an unset type.
            if (championType != 0 && (endTime > DFCGM.current.PRIVORAPlayerClub.serverCurrentTime || championType == 7 || championType == 8 || championType == 9))
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Lookup table for newChampionType, indexed by championType: index 1 gives 12, index 5 gives
    /// 10, and indexes 7 to 9 map to themselves.
    /// </summary>
    public int[] type = new int[] { 0, 12, 13, 14, 15, 10, 11, 7, 8, 9 };
    /// <summary>
    /// Indexes the type array directly, so championType must be between 0 and 9 when this is read.
    /// </summary>
    public int newChampionType
    {
        get
        {
            return type[this.championType];
        }
    }

    /// <summary>
    /// 领域类型
    /// </summary>
    public PRIVORACupMatchChampionsType getChampionType
    {
        get
        {
            // Integer division drops the last two digits, so 1200 gives 12 and 201 gives 2; the
            // -99 unset value is caught first and gives 0 instead of the -0 that truncation would
            // give.
            int kind = 0;
            if (championType != -99)
            {
                kind = championType / 100;
            }
            return (PRIVORACupMatchChampionsType)kind;
        }
    }

    /// <summary>
    /// 月份级别
    /// </summary>
    public int getMonthType
    {
        get
        {
            // The remainder keeps the last two digits: 202 gives 2 and 300 gives 0; -99 is caught
            // and gives 0 instead of -99.
            int type = 0;
            if (championType != -99)
            {
                type = championType % 100;
            }
            return type;
        }
    }

    [PRIVORAAsyncResponse]
    public int areaId = -99;
    [PRIVORAAsyncResponse]
    public System.DateTime endTime = PRIVORAObj.default_time;
}
/// <summary>
/// Champion record for a club, adding its id, name, badge and border to the base fields.
/// </summary>
public class PRIVORAChampionClub : PRIVORAChampionData
{
    [PRIVORAAsyncResponse]
    public int clubId = -99;
    [PRIVORAAsyncResponse]
    public string clubName = string.Empty;
    [PRIVORAAsyncResponse]
    public int badgeId = -99;
    [PRIVORAAsyncResponse]
    public int borderId = -99;
}
/// <summary>
/// Champion record for a society, adding its name and supporting club id.
/// </summary>
public class PRIVORAChampionSociety : PRIVORAChampionData
{
    [PRIVORAAsyncResponse]
    public string societyName = string.Empty;
    [PRIVORAAsyncResponse]
    public int supportClubId = -99;
}

/// <summary>
/// One player row in a PK match schedule; numeric fields start at -99 and the name starts empty.
/// </summary>
public class DFCPKMatchSchedulePlayerInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int clubId = -99;
    [PRIVORAAsyncResponse]
    public int rank = -99;
    [PRIVORAAsyncResponse]
    public string name = string.Empty;
    [PRIVORAAsyncResponse]
    public int strength = -99;
    [PRIVORAAsyncResponse]
    public int badgeId = -99;
    [PRIVORAAsyncResponse]
    public int borderId = -99;
}
/*悬赏挑战*/
public class DFCPKMatchTeam : PRIVORALineup
{
    /// <summary>
    /// Resolves a lineup card id against the PK match card list of the current player club;
    /// FirstOrDefault returns null when no card has that id.
    /// </summary>
    protected override PRIVORACardBase getCardBaseById(int id)
    {
        return DFCGM.current.PRIVORAPlayerClub.PKMatchCards.FirstOrDefault(a => a.id == id);
    }
}

/// <summary>
/// PVP lineup that also carries the owner's club display data; its card lookups go to the PVP card
/// list.
/// </summary>
public class DFCPVPTeam : PRIVORALineup
{
    [PRIVORAAsyncResponse]
    public int jerseyId;

    [PRIVORAAsyncResponse]
    public int badgeId;
    [PRIVORAAsyncResponse]
    public int clubId;
    [PRIVORAAsyncResponse]
    public string clubName;
    [PRIVORAAsyncResponse]
    public int borderId;

    [PRIVORAAsyncResponse]
    public int clubLevel = -99;
    /// <summary>
    /// Same lookup as the PK team but against pvpCards, so a card appears in this lineup only if it
    /// is in that list.
    /// </summary>
    protected override PRIVORACardBase getCardBaseById(int id)
    {
        return DFCGM.current.PRIVORAPlayerClub.pvpCards.FirstOrDefault(a => a.id == id);
    }
}
/// <summary>
/// Challenge lineup with the same club fields as DFCPVPTeam; only the card list it searches
/// differs.
/// </summary>
public class PRIVORAChallengeTeam : PRIVORALineup
{
    [PRIVORAAsyncResponse]
    public int badgeId;
    [PRIVORAAsyncResponse]
    public int clubId;
    [PRIVORAAsyncResponse]
    public string clubName;
    [PRIVORAAsyncResponse]
    public int borderId;
    [PRIVORAAsyncResponse]
    public int jerseyId;
    [PRIVORAAsyncResponse]
    public int clubLevel = -99;
    /// <summary>
    /// Looks up curChallengeCards on the current player club and returns null for an unknown id.
    /// </summary>
    protected override PRIVORACardBase getCardBaseById(int id)
    {
        return DFCGM.current.PRIVORAPlayerClub.curChallengeCards.FirstOrDefault(a => a.id == id);
    }
}

/// <summary>
/// 挑战赛对弈弹幕
/// </summary>
public class PRIVORABrrrageInfo : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// Sender and text of one danmaku line, tied to a match by matchId.
    /// </summary>
    [PRIVORAAsyncResponse]
    public string name;
    [PRIVORAAsyncResponse]
    public int clubId;
    [PRIVORAAsyncResponse]
    public int clubAreaId;
    [PRIVORAAsyncResponse]
    public int matchId;
    [PRIVORAAsyncResponse]
    public string chatInfo;
}

/// <summary>
/// 世界BOSS Buff
/// </summary>
public class PRIVORAWorldBossBuff : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// Table row fields, read as columns rather than from a response.
    /// </summary>
    [PRIVORATableCol]
    public int id;
    [PRIVORATableCol]
    public int goalNumber;
    [PRIVORATableCol]
    public int allBuffNumber;
    [PRIVORATableCol]
    public int goalMultiple;
    [PRIVORATableCol]
    public int borderId;
}

/// <summary>
/// Guild world boss status; buff numbers are floats, while counts and scores start at -99.
/// </summary>
public class PRIVORAGuildWorldBossInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int countryType;
    [PRIVORAAsyncResponse]
    public int failNumber;
    [PRIVORAAsyncResponse]
    public float failBuffNumber;
    [PRIVORAAsyncResponse]
    public float bossBuffNumber;
    [PRIVORAAsyncResponse]
    public string buffName = string.Empty;
    [PRIVORAAsyncResponse]
    public int number = -99;
    [PRIVORAAsyncResponse]
    public int totalNumber = -99;
    [PRIVORAAsyncResponse]
    public int clubScore = -99;
    [PRIVORAAsyncResponse]
    public int guildScore = -99;
}
/// <summary>
/// One friend entry with display data and contact times.
/// </summary>
public class PRIVORAAsyncFriend : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int friendClubId;
    [PRIVORAAsyncResponse]
    public System.DateTime lastContactTime;
    [PRIVORAAsyncResponse]
    public PRIVORAFriendType friendType;
    [PRIVORAAsyncResponse]
    public int qualifyRank;
    [PRIVORAAsyncResponse]
    public int vipLevel;
    [PRIVORAAsyncResponse]
    public int clubLevel;

    [PRIVORAAsyncResponse]
    public int badgeId;
    [PRIVORAAsyncResponse]
    public int borderId;
    [PRIVORAAsyncResponse]
    public System.DateTime enterGameTime;
    [PRIVORAAsyncResponse]
    public string clubName;

    [PRIVORAAsyncResponse]
    public int yunvaUserId;
}
/// <summary>
/// One pending friend request; it carries the same display fields as PRIVORAAsyncFriend, without
/// friendType.
/// </summary>
public class PRIVORAApplyFriend : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int applyClubId;
    [PRIVORAAsyncResponse]
    public System.DateTime applyTime;
    [PRIVORAAsyncResponse]
    public int clubLevel;
    [PRIVORAAsyncResponse]
    public int qualifyRank;
    [PRIVORAAsyncResponse]
    public int vipLevel;

    [PRIVORAAsyncResponse]
    public int badgeId;
    [PRIVORAAsyncResponse]
    public int borderId;
    [PRIVORAAsyncResponse]
    public System.DateTime enterGameTime;
    [PRIVORAAsyncResponse]
    public string clubName;
}
/// <summary>
/// Sign-up requirements: an item group plus two arrays of conditions; signed and maxClubId start at
/// -99.
/// </summary>
public class PRIVORASingInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemRequires;
    [PRIVORAAsyncResponse]
    public PRIVORACupMatchConditionsInfo[] requires;
    [PRIVORAAsyncResponse]
    public PRIVORACupMatchConditionsInfo[] requiresItem;
    [PRIVORAAsyncResponse]
    public int signed = -99;
    [PRIVORAAsyncResponse]
    public int maxClubId = -99;
}


/// <summary>
/// Table row giving four X/Y corner points for each AI id and card position.
/// </summary>
public class PRIVORADefenseScope : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int aiId;
    [PRIVORATableCol]
    public PRIVORACardPostion cardPosition;
    [PRIVORATableCol]
    public float X1;
    [PRIVORATableCol]
    public float Y1;
    [PRIVORATableCol]
    public float X2;
    [PRIVORATableCol]
    public float Y2;
    [PRIVORATableCol]
    public float X3;
    [PRIVORATableCol]
    public float Y3;
    [PRIVORATableCol]
    public float X4;
    [PRIVORATableCol]
    public float Y4;
}
/// <summary>
/// Like PRIVORADefenseScope, but with only two points for each AI id and card position.
/// </summary>
public class PRIVORAAttackScope : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int aiId;
    [PRIVORATableCol]
    public PRIVORACardPostion cardPosition;
    [PRIVORATableCol]
    public float X1;
    [PRIVORATableCol]
    public float Y1;
    [PRIVORATableCol]
    public float X2;
    [PRIVORATableCol]
    public float Y2;
}
/// <summary>
/// 挑战参数
/// </summary>
public class PRIVORAMatchCareer : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// Arrays of star counts and rewards for normal stages; the elite arrays below mirror them.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int[] stars;
    [PRIVORAAsyncResponse]
    public int[] rewards;
    [PRIVORAAsyncResponse]
    public int[] fullStarRewards1;
    [PRIVORAAsyncResponse]
    public int[] fullStarRewards2;
    [PRIVORAAsyncResponse]
    public int[] fullStarRewards3;

    [PRIVORAAsyncResponse]
    public int[] eliteStars;
    [PRIVORAAsyncResponse]
    public int[] eliteRewards;
    [PRIVORAAsyncResponse]
    public int[] eliteFullStarRewards1;
    [PRIVORAAsyncResponse]
    public int[] eliteFullStarRewards2;
    [PRIVORAAsyncResponse]
    public int[] eliteFullStarRewards3;

    /// <summary>
    /// Sets the inherited route to the match-career handler path, so every new instance is bound to
    /// that route as soon as it is constructed.
    /// </summary>
    public PRIVORAMatchCareer()
    {
        route = "game.matchHandler.getMatchCareer";
    }

}

public class PRIVORAChatHistoryData : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// Each field here is marked for both request and response, unlike the response-only entities
    /// above, so the same fields go out and come back.
    /// </summary>
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string message;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string expand;

    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public int id;
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string name;
}

/// <summary>
/// PRIVORAMatchTopspeed, PRIVORAMatchTrain and PRIVORAMatchWarmUp each hold the same pair of
/// fields: a stage id and its star count.
/// </summary>
public class PRIVORAMatchTopspeed : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int smallId;
    [PRIVORAAsyncResponse]
    public int star;
}

public class PRIVORAMatchTrain : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int smallId;
    [PRIVORAAsyncResponse]
    public int star;
}

public class PRIVORAMatchWarmUp : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int smallId;
    [PRIVORAAsyncResponse]
    public int star;
}

/// <summary>
/// One active buff with its type and its start and end times.
/// </summary>
public class PRIVORABuffListInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public PRIVORABuffType type;
    [PRIVORAAsyncResponse]
    public DateTime startTime;
    [PRIVORAAsyncResponse]
    public DateTime endTime;
}

public class PRIVORACardOrderComparer : IComparer<PRIVORACard>
{
    public int Compare(PRIVORACard x, PRIVORACard y)
    {
        // Sorts by abilityValue from high to low: 80 against 50 gives -30, so the 80 card comes
        // first.
        return y.abilityValue - x.abilityValue;
    }
}

public class PRIVORAMailOrderComparer : IComparer<PRIVORAMail>
{
    public int Compare(PRIVORAMail x, PRIVORAMail y)
    {
        // Sorts first by state in ascending enum order, then by id from high to low, so within a
        // state the newest ids come first; equal state and id give 0.
        if (x.state.CompareTo(y.state) != 0) return (int)x.state - (int)y.state;
        else if (x.id.CompareTo(y.id) != 0) return y.id - x.id;
        else return 0;
    }
}

/// <summary>
/// 每日任务排序
/// </summary>
public class PRIVORATaskDailyOrderComparer : IComparer<PRIVORAAsyncTaskDaily>
{
    public int Compare(PRIVORAAsyncTaskDaily x, PRIVORAAsyncTaskDaily y)
    {
        // Sorts by state from high to low; ties return 0, so the sort algorithm alone decides
        // their order.
        return (int)y.state - (int)x.state;
    }
}

/// <summary>
/// 每日任务排序
/// </summary>
public class PRIVORATaskDailyOrderComparerById : IComparer<PRIVORAAsyncTaskDaily>
{
    public int Compare(PRIVORAAsyncTaskDaily x, PRIVORAAsyncTaskDaily y)
    {
        // Sorts by id from high to low: ids 3 and 7 compare as 4, so 7 comes first.
        return y.id - x.id;
    }
}

/// <summary>
/// 生涯任务排序
/// </summary>
public class PRIVORATaskMainOrderComparer : IComparer<PRIVORAAsyncTaskMain>
{
    public int Compare(PRIVORAAsyncTaskMain x, PRIVORAAsyncTaskMain y)
    {
        // Same descending-state order as the daily-task comparer, applied to career tasks.
        return (int)y.state - (int)x.state;
    }
}

/// <summary>
/// 生涯任务排序
/// </summary>
public class PRIVORATaskMainOrderComparerById : IComparer<PRIVORAAsyncTaskMain>
{
    public int Compare(PRIVORAAsyncTaskMain x, PRIVORAAsyncTaskMain y)
    {
        // Descending id order for career tasks.
        return y.id - x.id;
    }
}

/// <summary>
/// 排名赛排序
/// </summary>
public class PRIVORACurChallengeCardsOrderComparer : IComparer<PRIVORACard>
{
    public int Compare(PRIVORACard x, PRIVORACard y)
    {
        // Same descending abilityValue order as PRIVORACardOrderComparer, kept as a separate type for
        // this list.
        return y.abilityValue - x.abilityValue;
    }
}

/// <summary>
/// 竞技场记录
/// </summary>
public class PRIVORAArenaLogOrderComparer : IComparer<PRIVORAArenaLog>
{
    public int Compare(PRIVORAArenaLog x, PRIVORAArenaLog y)
    {
        // Sorts log entries by state from high to low.
        return (int)y.state - (int)x.state;
    }
}

public class PRIVORAGuildBaseInfoOrderComparer : IComparer<PRIVORASociety>
{
    /// <summary>
    /// Sorts societies by comparing maxPlayersCount, curPlayersCount and leagueClubsPoints.
    /// </summary>
    public int Compare(PRIVORASociety x, PRIVORASociety y)
    {
        int result = 0;
        // With equal capacities, the society with fewer current members sorts first: 10 members
        // against 12 gives -1.
        if (x.maxPlayersCount == y.maxPlayersCount)
        {
            if (x.curPlayersCount > y.curPlayersCount) result = 1;
            else if (x.curPlayersCount < y.curPlayersCount) result = -1;
            else result = 0;
        }
        else if (x.maxPlayersCount < y.maxPlayersCount)
        {
            // All three branches under unequal capacity do the same thing, so for any capacity
            // mismatch the order is leagueClubsPoints from high to low, and equal points give 0.
            if (x.curPlayersCount == x.maxPlayersCount || y.curPlayersCount == y.maxPlayersCount)
            {
                if (x.leagueClubsPoints > y.leagueClubsPoints) result = -1;
                else if (x.leagueClubsPoints < y.leagueClubsPoints) result = 1;
                else result = 0;
            }
            else if (x.curPlayersCount < y.curPlayersCount)
            {
                if (x.leagueClubsPoints > y.leagueClubsPoints) result = -1;
                else if (x.leagueClubsPoints < y.leagueClubsPoints) result = 1;
                else result = 0;
            }
            else
            {
                if (x.leagueClubsPoints > y.leagueClubsPoints) result = -1;
                else if (x.leagueClubsPoints < y.leagueClubsPoints) result = 1;
                else result = 0;
            }
        }
        else if (x.maxPlayersCount > y.maxPlayersCount)
        {
            // Mirrors the branch above: when x has the larger capacity, the society with more
            // leagueClubsPoints still sorts first.
            if (x.curPlayersCount == x.maxPlayersCount || y.curPlayersCount == y.maxPlayersCount)
            {
                if (x.leagueClubsPoints > y.leagueClubsPoints) result = -1;
                else if (x.leagueClubsPoints < y.leagueClubsPoints) result = 1;
                else result = 0;
            }
            else if (x.curPlayersCount < y.curPlayersCount)
            {
                if (x.leagueClubsPoints > y.leagueClubsPoints) result = -1;
                else if (x.leagueClubsPoints < y.leagueClubsPoints) result = 1;
                else result = 0;
            }
            else
            {
                if (x.leagueClubsPoints > y.leagueClubsPoints) result = -1;
                else if (x.leagueClubsPoints < y.leagueClubsPoints) result = 1;
                else result = 0;
            }
        }

        // Stays 0 only when the chosen branch finds a tie.
        return result;
    }
}
/// <summary>
/// String keys for local message notifications; each constant's value is the same as its name, so
/// the key can be written as a literal or as the constant.
/// </summary>
public class localPushMessage
{
    //数据后置
    public const string updateBigChatInfo = "updateBigChatInfo";//聊天隐藏 显示
    public const string updateCoachInfo = "updateCoachInfo";//新手指引 数据初始化
    public const string updateGuildRent = "updateGuildRent";//公會商店 
    public const string updateBag = "updateBag";//背包
    public const string updateGuildTask = "updateGuildTask";

    public const string popQualifyBoard = "popQualifyBoard";

    public const string updateLineupChatInfo = "updateLineupChatInfo";
    public const string updateMatchChatInfo = "updateMatchChatInfo";
    public const string updateMatchGameChatInfo = "updateMatchGameChatInfo";
    public const string updateMatchChatSellCardInfo = "updateMatchChatSellCardInfo";
    public const string updateDoubleRowSellCardsInfo = "updateDoubleRowSellCardsInfo";

    public const string doubleRowRoomPlayerInfos = "doubleRowRoomPlayerInfos";
    public const string doubleRowRoomPlayerInfosToFriends = "doubleRowRoomPlayerInfosToFriends";

    public const string doubleRowGetRankListInfo = "doubleRowGetRankListInfo";

    public const string doubleRowMyLineupInfo = "doubleRowMyLineupInfo";

    public const string doubleTeamSmallChatInfo = "doubleTeamSmallChatInfo";
    public const string doubleTeamBigChatInfo = "doubleTeamBigChatInfo";
    public const string doubleRowTeamMateLineupInfo = "doubleRowTeamMateLineupInfo";
    public const string doubleRowOperationTeamMate = "doubleRowOperationTeamMate";


    //数据前置
    public const string refreshCupShow = "refreshCupShow";//杯赛 刷新

    public const string refreshBlueVipInfo = "refreshBlueVipInfo";
    public const string checkSayHello = "checkSayHello";
    public const string checkFunctionWeakGuidance = "checkFunctionWeakGuidance";
    public const string updateQQRedeem = "updateQQRedeem";
}

/// <summary>
/// Three float thresholds read as table columns.
/// </summary>
public class PRIVORAPositionCutImageRange : PRIVORATableEnity
{
    [PRIVORATableCol]
    public float level1;
    [PRIVORATableCol]
    public float level2;
    [PRIVORATableCol]
    public float level3;
}

/// <summary>
/// Two-field holder for a push-list entry.
/// </summary>
public sealed class PRIVORAPushData
{
    public bool isNew; //是否替换了已经存在相同列表中的offTheField
    public Action action; //push到列表中的action
}

/// <summary>
/// Score band table row; stageScore is integralUp minus integralDown, so a band from 40 to 100
/// spans 60, and the double-row bounds are kept as separate columns.
/// </summary>
public class PRIVORAQualifyScore : PRIVORATableEnity
{
    [PRIVORATableCol]
    public string qualifyingName;
    [PRIVORATableCol]
    public int integralDown;
    [PRIVORATableCol]
    public int integralUp;
    [PRIVORATableCol]
    public int borderId;
    /// <summary>
    /// 评级阶段星
    /// </summary>
    public int stageScore { get { return integralUp - integralDown; } }

    [PRIVORATableCol]
    public int doubleRowIntegralDown;
    [PRIVORATableCol]
    public int doubleRowIntegralUp;
}
/// <summary>
/// Same layout and stageScore rule as PRIVORAQualifyScore, loaded as a separate table.
/// </summary>
public class PRIVORATeamMatchScore : PRIVORATableEnity
{
    [PRIVORATableCol]
    public string qualifyingName;
    [PRIVORATableCol]
    public int integralDown;
    [PRIVORATableCol]
    public int integralUp;
    [PRIVORATableCol]
    public int borderId;
    /// <summary>
    /// 评级阶段星
    /// </summary>
    public int stageScore { get { return integralUp - integralDown; } }


    [PRIVORATableCol]
    public int doubleRowIntegralDown;
    [PRIVORATableCol]
    public int doubleRowIntegralUp;
}

/// <summary>
/// A word for random name building, grouped by type.
/// </summary>
public class PRIVORARandomName : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int type;
    [PRIVORATableCol]
    public string word;
}

/// <summary>
/// Float range row that is also marked Serializable; the helper methods below all work from min and
/// max.
/// </summary>
[Serializable]
public class PRIVORARangeData : PRIVORATableEnity
{
    [PRIVORATableCol]
    public float min;
    [PRIVORATableCol]
    public float max;

    /// <summary>
    /// The parameterless constructor leaves min and max at 0, ready for table loading.
    /// </summary>
    public PRIVORARangeData() { }
    public PRIVORARangeData(float amin, float amax)
    {
        min = amin;
        max = amax;
    }

    /// <summary>
    /// The lower bound is excluded and the upper bound included: with min 0 and max 1, 0 gives
    /// false, while 0.5 and 1 give true.
    /// </summary>
    public bool isInRang(float v)
    {
        return v > min && v <= max;
    }

    public float requestRandomValue()
    {
        // Unity's float Random.Range may return either end, so the result can equal min, which
        // isInRang would reject.
        return UnityEngine.Random.Range(min, max);
    }


    public float requestRandomValue(float amax)
    {
        // The upper end is capped at amax: with min 2, max 10 and amax 5, the draw comes from 2 to
        // 5.
        return UnityEngine.Random.Range(min, Mathf.Min(max, amax));
    }

    public float clamp(float v)
    {
        // Forces v into the closed range from min to max: with 0 to 1, 1.5 becomes 1 and -0.2
        // becomes 0.
        return Mathf.Clamp(v, min, max);
    }

    public override string ToString()
    {
        return string.Format("[PRIVORARangeData: min={0}, max={1}]", min, max);
    }
};

/// <summary>
/// Generic leaderboard row; para1 to para5 hold values whose meaning depends on the board, and most
/// fields start at -99.
/// </summary>
public class PRIVORARankData : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int clubId;
    [PRIVORAAsyncResponse]
    public string clubName;
    [PRIVORAAsyncResponse]
    public int para1 = -99;
    [PRIVORAAsyncResponse]
    public int para2 = -99;
    [PRIVORAAsyncResponse]
    public int para3 = -99;
    [PRIVORAAsyncResponse]
    public int para4 = -99;
    [PRIVORAAsyncResponse]
    public int para5 = -99;
    [PRIVORAAsyncResponse]
    public int rank = -99;
    [PRIVORAAsyncResponse]
    public int borderId = -99;
    [PRIVORAAsyncResponse]
    public int clubLevel = -99;
    [PRIVORAAsyncResponse]
    public int badgeId = -99;
    [PRIVORAAsyncResponse]
    public int cupNumbers = -99;
    [PRIVORAAsyncResponse]
    public int oldRankValue = -99;
    [PRIVORAAsyncResponse]
    public int rankType = -99;
    [PRIVORAAsyncResponse]
    public int highest = -99;  
    [PRIVORAAsyncResponse]
    public int societyExp;
    [PRIVORAAsyncResponse]
    public int societyHighest = -99;
}



/// <summary>
/// One society leaderboard row, with member counts and a rewards item group.
/// </summary>
public class PRIVORASocietyRankData : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int rank = -99;
    [PRIVORAAsyncResponse]
    public string name = string.Empty;
    [PRIVORAAsyncResponse]
    public int supportClubId = -99;
    [PRIVORAAsyncResponse]
    public int societyHighest = -99;
    [PRIVORAAsyncResponse]
    public int curPlayersCount = -99;
    [PRIVORAAsyncResponse]
    public int maxPlayersCount = -99;
    [PRIVORAAsyncResponse]
    public int isApproval = -99;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup rewards;
}
/// <summary>
/// 排名赛结果
/// </summary>
public class PRIVORACareerRankData : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int clubId;
    [PRIVORAAsyncResponse]
    public string clubName;
    [PRIVORAAsyncResponse]
    public int rank = -99;
    [PRIVORAAsyncResponse]
    public int para1;
    [PRIVORAAsyncResponse]
    public PRIVORALineup lineup;
    [PRIVORAAsyncResponse]
    public int borderId = -99;
    [PRIVORAAsyncResponse]
    public int clubLevel = -99;
    [PRIVORAAsyncResponse]
    public int badgeId = -99;
    [PRIVORAAsyncResponse]
    public PRIVORACard[] cards;
    [PRIVORAAsyncResponse]
    public PRIVORACareerTopType careerTopType;
    [PRIVORAAsyncResponse]
    public DateTime passTime;

    [PRIVORAAsyncResponse]
    public int jerseyId;
}
/// <summary>
/// 排名赛获取排名奖励列表
/// </summary>
public class PRIVORARankRewardData : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int start;
    [PRIVORAAsyncResponse]
    public int end;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;
}

/// <summary>
/// Recharge table row with price, diamond amount and display text.
/// </summary>
public class PRIVORARecharge : PRIVORATableEnity
{
    [PRIVORATableCol]
    public string appId;
    [PRIVORATableCol]
    public int diamond;
    [PRIVORATableCol]
    public int rewardCount;
    [PRIVORATableCol]
    public int firstLargess;
    [PRIVORATableCol]
    public int price;
    [PRIVORATableCol]
    public string name;
    [PRIVORATableCol]
    public int resId;
    [PRIVORATableCol]
    public string firstMemo;
    [PRIVORATableCol]
    public string memo;
    [PRIVORATableCol]
    public int typeId;
}

public class PRIVORANewRecharge : PRIVORATableEnity
{
}

/// <summary>
/// Seven-day reward row; it stores only the item group id, and the group itself is built on
/// request.
/// </summary>
public class PRIVORASevenDays : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int itemGroupId;
    /// <summary>
    /// Cache for the itemGroup property, null until the first read.
    /// </summary>
    PRIVORAItemGroup itemGroup_;

    [PRIVORAIgnore]
    public PRIVORAItemGroup itemGroup
    {
        get
        {
            // The group is built from itemGroupId on the first read and then reused, so a later
            // change to itemGroupId does not change the returned group.
            if (itemGroup_ == null)
                itemGroup_ = PRIVORAEntityFactory.create<PRIVORAItemGroup>(itemGroupId);
            return itemGroup_;
        }
    }
}

/// <summary>
/// Table row holding only a shop level, used as a society level limit.
/// </summary>
public class PRIVORAShopSocietyLevelLimit : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int shopLevel;
}

/// <summary>
/// Table row holding only a card id.
/// </summary>
public class PRIVORASignBaller : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int cardId;
}
