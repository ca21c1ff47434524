/*
 * Defines the request and reply message classes for the card turntable and the super draw card
 * turntable. These cover info, single and ten-draw awards, updates, club rank and the draw log,
 * along with the entity types those replies nest. Each message class does nothing but set its
 * route string in its constructor. Fields marked PRIVORAAsyncResponse are what callers read after
 * sync() completes. Card turntable classes use the festivalHandler routes, while super draw
 * classes use the superDrawCardHandler routes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// Info reply for the card turntable; startTime and endTime arrive as strings here, unlike the
/// super draw info class, which uses DateTime.
/// </summary>
public class DFCgetCardTurntableInfo : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORATurnTableInfo[] turnTableInfos;

    [PRIVORAAsyncResponse]
    public int activityId;

    [PRIVORAAsyncResponse]
    public string startTime;

    [PRIVORAAsyncResponse]
    public string endTime;

    //刷新一次的钱
    [PRIVORAAsyncResponse]
    public int refreshCurrency;

    //洗牌位置
    [PRIVORAAsyncResponse]
    public int[] positions;

    //刷新消耗减免
    [PRIVORAAsyncResponse]
    public int discount;

    public DFCgetCardTurntableInfo()
    {
        route = "game.festivalHandler.getCardTurntableInfo";
    }
}

public class DFCgetCardTurntableAward : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    [PRIVORAAsyncResponse]
    public int resultId;

    [PRIVORAAsyncResponse]
    public int paoma;

    public DFCgetCardTurntableAward()
    {
        route = "game.festivalHandler.getCardTurntableAward";
    }
}

/// <summary>
/// Ten-draw variant: one combined itemGroup, but resultId and paoma become arrays where the
/// single-draw class holds single ints.
/// </summary>
public class DFCgetCardTurntableTenAward : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    [PRIVORAAsyncResponse]
    public int[] resultId;

    [PRIVORAAsyncResponse]
    public int[] paoma;

    public DFCgetCardTurntableTenAward()
    {
        route = "game.festivalHandler.getCardTurntableTenAward";
    }
}

/// <summary>
/// Carries no fields of its own, so a call to this route returns nothing that callers read back
/// from it.
/// </summary>
public class DFCgetCardTurntableUpDate : PRIVORASyncToMemoryObject
{
    public DFCgetCardTurntableUpDate()
    {
        route = "game.festivalHandler.getCardTurntableUpdate";
    }
}

/// <summary>
/// Super draw info adds free counts, state and server time to the card turntable's info fields.
/// </summary>
public class DFCgetSuperDrawCardTurntableInfo : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORATurnTableInfo[] turnTableInfos;

    [PRIVORAAsyncResponse]
    public int activityId;

    //刷新一次的钱
    [PRIVORAAsyncResponse]
    public int refreshCurrency;

    //洗牌位置
    [PRIVORAAsyncResponse]
    public int[] positions;

    //刷新消耗减免
    [PRIVORAAsyncResponse]
    public int discount;

    [PRIVORAAsyncResponse]
    public int freeNumber;

    /// <summary>
    /// Both DateTime fields start at PRIVORAObj.default_time, so a reply that leaves them unset
    /// reads back as that value rather than DateTime.MinValue.
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime endTime = PRIVORAObj.default_time;

    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    /// <summary>
    /// The counters here default to -99 instead of 0, so a value the reply did not supply stays
    /// apart from a real zero.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int state = -99;

    [PRIVORAAsyncResponse]
    public int number = -99;

    [PRIVORAAsyncResponse]
    public int totalNumber = -99;

    [PRIVORAAsyncResponse]
    public int freeRefreshNumber = -99;

    public DFCgetSuperDrawCardTurntableInfo()
    {
        route = "game.superDrawCardHandler.getSuperDrawCardTurntableInfo";
    }
}

public class DFCgetSuperDrawCardTurntableAward : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    [PRIVORAAsyncResponse]
    public int resultId;

    [PRIVORAAsyncResponse]
    public int paoma;

    public DFCgetSuperDrawCardTurntableAward()
    {
        route = "game.superDrawCardHandler.getSuperDrawCardTurntableAward";
    }
}

public class DFCgetSuperDrawCardTurntableUpDate : PRIVORASyncToMemoryObject
{
    public DFCgetSuperDrawCardTurntableUpDate()
    {
        route = "game.superDrawCardHandler.getSuperDrawCardTurntableUpDate";
    }
}

/// <summary>
/// Per-slot score data; PRIVORATurntableSuperRewardItemCell picks its background from scoreLevel
/// and chooses between score and scoreMultiple for display.
/// </summary>
public class PRIVORATurnTableExtraInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int scoreLevel;

    [PRIVORAAsyncResponse]
    public string score;

    /// <summary>
    /// Values above 1 make the super reward cell show the multiplier text in place of the score.
    /// </summary>
    [PRIVORAAsyncResponse]
    public float scoreMultiple;
}

public class DFCgetSuperDrawCardClubRank : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORASuperDrawCarInfo[] rankList;

    [PRIVORAAsyncResponse]
    public PRIVORASnatchPointsReward[] rankRewards;

    public DFCgetSuperDrawCardClubRank()
    {
        route = "game.superDrawCardHandler.getSuperDrawCardClubRank";
    }
}

/// <summary>
/// One club's rank entry, with numeric fields defaulting to -99 and clubName to an empty string.
/// </summary>
public class PRIVORASuperDrawCarInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int clubId = -99;

    [PRIVORAAsyncResponse]
    public int rank = -99;

    [PRIVORAAsyncResponse]
    public string clubName = string.Empty;

    [PRIVORAAsyncResponse]
    public string score;

    [PRIVORAAsyncResponse]
    public int badgeId = -99;

    [PRIVORAAsyncResponse]
    public int borderId = -99;

    [PRIVORAAsyncResponse]
    public int areaId = -99;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup reward;
}

public class DFCgetSuperDrawCardLog : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORASuperDrawCardLogInfo[] logList;

    public DFCgetSuperDrawCardLog()
    {
        route = "game.superDrawCardHandler.getSuperDrawCardLog";
    }
}

/// <summary>
/// One draw log row: what was won and the score added, with addScore kept as a string.
/// </summary>
public class PRIVORASuperDrawCardLogInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    [PRIVORAAsyncResponse]
    public string addScore;
}
