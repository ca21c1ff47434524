/*
 * Holds a recommended club's display data and shares the leagueName and isOnline properties of
 * PRIVORAApplySocietyInfo and PRIVORASocietyClub; invited and rank default to -99.
 */
using UnityEngine;
using System;

public class PRIVORARecommendClub : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public string name = string.Empty;
    [PRIVORAAsyncResponse]
    public int level = -99;
    [PRIVORAAsyncResponse]
    public int badgeId = -99;
    [PRIVORAAsyncResponse]
    public int borderId = -99;
    [PRIVORAAsyncResponse]
    public int vipLevel = -99;
    [PRIVORAAsyncResponse]
    public int qualifyLevel = -99;
    [PRIVORAAsyncResponse]
    public int invited = -99;
    [PRIVORAAsyncResponse]
    public int rank = -99;
    [PRIVORAAsyncResponse]
    public DateTime exitGameTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public string gameServerUid = string.Empty;
    [PRIVORAIgnore]
    public int haveRank = -99;
    /// <summary>
    /// Asks PRIVORAEntityFactory again on every read rather than caching the result, keyed by
    /// qualifyLevel.
    /// </summary>
    public string leagueName { get { return PRIVORAEntityFactory.create<PRIVORAQualifyScore>(qualifyLevel).qualifyingName; } }
    /// <summary>
    /// Online means gameServerUid is non-empty. Like haveRank, this property is tagged
    /// PRIVORAIgnore.
    /// </summary>
    [PRIVORAIgnore]
    public bool isOnline { get { return gameServerUid != string.Empty; } }
}
