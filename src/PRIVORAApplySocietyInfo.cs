/*
 * Holds one club's application data in fields tagged PRIVORAAsyncResponse, plus two computed
 * properties: leagueName looks up a qualifying name from qualifyLevel, and isOnline tests
 * gameServerUid.
 */
using UnityEngine;
using System;

public class PRIVORAApplySocietyInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int societyId;
    [PRIVORAAsyncResponse]
    public int badgeId;
    [PRIVORAAsyncResponse]
    public int borderId;
    [PRIVORAAsyncResponse]
    public string name;
    [PRIVORAAsyncResponse]
    public int level;
    [PRIVORAAsyncResponse]
    public int state;
    [PRIVORAAsyncResponse]
    public int supportClubId;
    [PRIVORAAsyncResponse]
    public int qualifyLevel = -99;
    [PRIVORAAsyncResponse]
    public int rank = -99;
    [PRIVORAAsyncResponse]
    public int vipLevel = -99;
    [PRIVORAAsyncResponse]
    public DateTime applyExpireTime;
    [PRIVORAAsyncResponse]
    public DateTime exitGameTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public string gameServerUid = string.Empty;
    [PRIVORAIgnore]
    public int haveRank = -99;
    /// <summary>
    /// Asks the factory for a PRIVORAQualifyScore on every read. While qualifyLevel keeps its
    /// default, the factory receives -99.
    /// </summary>
    public string leagueName { get { return PRIVORAEntityFactory.create<PRIVORAQualifyScore>(qualifyLevel).qualifyingName; } }
    /// <summary>
    /// True only when gameServerUid is not empty, so the empty default reads as offline.
    /// </summary>
    [PRIVORAIgnore]
    public bool isOnline { get { return gameServerUid != string.Empty; } }
}
