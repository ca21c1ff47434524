using System;
using UnityEngine;
using System.Linq;

/// <summary>
/// 资格赛
/// </summary>
public class PRIVORAQualifyInfo : PRIVORAAsyncNetEntity
{

    /// <summary>
    /// 资格赛结束时间点
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime qualifyEndTimes;


    /// <summary>
    /// 服务器当前时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime;

    /// <summary>
    /// 剩余挑战次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int qualifyTime = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 已经购买的次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int qualifyBuyTimes = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 战力
    /// </summary>
    [PRIVORAAsyncResponse]
    public int strength = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 剩余复仇挑战次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int qualifyRevengeTimes = ClientConst.INIT_INT_FIELD;


}


/// <summary>
/// Qualifying statistics shared for display. Int fields default to ClientConst.INIT_INT_FIELD.
/// </summary>
public class PRIVORAQualityShareInfo : PRIVORAAsyncNetEntity
{


    /// <summary>
    /// 资格赛 分数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int qualifySocre = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 资格赛 最大赛季
    /// </summary>
    [PRIVORAAsyncResponse]
    public int qualifyMaxSeason = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 资格赛 历史最高排名
    /// </summary>
    [PRIVORAAsyncResponse]
    public int qualifyMaxRankNum = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 资格赛 胜
    /// </summary>
    [PRIVORAAsyncResponse]
    public int qualifyWin = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 资格赛 平
    /// </summary>
    [PRIVORAAsyncResponse]
    public int qualifyDraw = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 资格赛 负
    /// </summary>
    [PRIVORAAsyncResponse]
    public int qualifyLose = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 资格赛 连胜
    /// </summary>
    [PRIVORAAsyncResponse]
    public int qualifyStarNum = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// Picks the tier whose range holds the score, with the lower bound inclusive and the upper
    /// bound exclusive. For example, ranges 0-100 and 100-200 put a score of 100 in the second.
    /// Yields null when no tier matches, including the unset default score.
    /// </summary>
    public string qualifyName { get { return PRIVORAEntityFactory.createBySource<PRIVORAQualifyScore>().FirstOrDefault(a => a.integralDown <= qualifySocre && a.integralUp > qualifySocre)?.qualifyingName; } }
}

/// <summary>
/// Doubles-mode statistics shared for display. Int fields default to ClientConst.INIT_INT_FIELD.
/// </summary>
public class PRIVORADoubleRowShareInfo : PRIVORAAsyncNetEntity
{

    /// <summary>
    /// 双排 历史最高排名
    /// </summary>
    [PRIVORAAsyncResponse]
    public int doubleRowMaxRankNum = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 双排 当前排名
    /// </summary>
    [PRIVORAAsyncResponse]
    public int doubleRowCurRank = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 双排 连胜次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int doubleRowStarNum = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 双排 积分
    /// </summary>
    [PRIVORAAsyncResponse]
    public int doubleRowSocre = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 资格赛连胜 连胜
    /// </summary>
    [PRIVORAAsyncResponse]
    public int frontDoubleRowQualifyStarNum = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 双排 最大赛季
    /// </summary>
    [PRIVORAAsyncResponse]
    public int doubleRowMaxSeason = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 双排 胜
    /// </summary>
    [PRIVORAAsyncResponse]
    public int doubleRowWin = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 双排 平
    /// </summary>
    [PRIVORAAsyncResponse]
    public int doubleRowDraw = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 双排 负
    /// </summary>
    [PRIVORAAsyncResponse]
    public int doubleRowLose = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 双排成绩
    /// </summary>
    [PRIVORAAsyncResponse]
    public int doubleRowAllWins = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// Same half-open range lookup as qualifyName, but against the team match score table. Yields
    /// null when no row covers doubleRowSocre.
    /// </summary>
    public string qualifyDoubleName { get { return PRIVORAEntityFactory.createBySource<PRIVORATeamMatchScore>().FirstOrDefault(a => a.integralDown <= doubleRowSocre && a.integralUp > doubleRowSocre)?.qualifyingName; } }
}

/// <summary>
/// 排名榜球会列表
/// </summary>
public class PRIVORAQualifyMeterClub : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 球会ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clubID;

    /// <summary>
    /// 球会名字
    /// </summary>
    [PRIVORAAsyncResponse]
    public string clubName;

    /// <summary>
    /// 球衣ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int badgeId;

    /// <summary>
    /// Collar style id used with badgeId.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int borderId;

    /// <summary>
    /// 球队战力
    /// </summary>
    [PRIVORAAsyncResponse]
    public int strength;

    /// <summary>
    /// 球味ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int jerseyId;

    /// <summary>
    /// 教练ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int coachId;

    /// <summary>
    /// Record time as sent by the server.
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime ctime;

    /// <summary>
    /// 是否是NPC
    /// </summary>
    [PRIVORAAsyncResponse]
    public int npc;

    /// <summary>
    /// 自己的球会ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int homeClubID;

    /// <summary>
    /// 自己的排名
    /// </summary>
    [PRIVORAAsyncResponse]
    public int ourRanking = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 对方的排名
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyRanking = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 自己的进球数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int ourGoal = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 对方的进球数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int enemyGoal = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 赛事对战表的Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int insertId = ClientConst.INIT_INT_FIELD;
}


/// <summary>
/// 资格赛
/// </summary>
public class PRIVORAQualifyingClub : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 是否是npc
    /// </summary>
    [PRIVORAAsyncResponse]
    public int npc;

    /// <summary>
    /// 球会Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clubId;

    /// <summary>
    ///名
    /// </summary>
    [PRIVORAAsyncResponse]
    public string clubName;

    /// <summary>
    /// 球会等级
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clubLevel;

    /// <summary>
    /// 球衣ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int badgeId;

    /// <summary>
    /// 球衣领子Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int borderId;

    /// <summary>
    /// VIP等级
    /// </summary>
    [PRIVORAAsyncResponse]
    public int vipLevel;

    /// <summary>
    /// 积分
    /// </summary>
    [PRIVORAAsyncResponse]
    public int score;

    /// <summary>
    /// 离线时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime offlineTime;

    /// <summary>
    /// 领取奖励
    /// </summary>
    [PRIVORAAsyncResponse]
    public int rankReward;

    /// <summary>
    /// 今天排行榜的排名
    /// </summary>
    [PRIVORAAsyncResponse]
    public int rank = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 全勤次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int star;

    /// <summary>
    /// Extra VIP data for the club, as sent by the server.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORABlueVipInfo blueVipInfo;
}
