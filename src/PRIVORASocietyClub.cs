/*
 * One member club of a society, with its contribution totals and privilege. CreateMatchSociety
 * compares societyPrivilegeId with PRIVORASocietyPrivilege.Leader to pick the leader name.
 */
using UnityEngine;
using System;

public class PRIVORASocietyClub : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public string name;
    [PRIVORAAsyncResponse]
    public int level;
    [PRIVORAAsyncResponse]
    public int badgeId;
    [PRIVORAAsyncResponse]
    public int borderId;
    [PRIVORAAsyncResponse]
    public PRIVORASocietyPrivilege societyPrivilegeId;
    [PRIVORAAsyncResponse]
    public int allSocietySum;
    [PRIVORAAsyncResponse]
    public float allSocietySumPercent;
    [PRIVORAAsyncResponse]
    public int rank;
    [PRIVORAAsyncResponse]
    public int weekDiamond;
    [PRIVORAAsyncResponse]
    public int qualifyLevel = -99;
    [PRIVORAAsyncResponse]
    public int vipLevel = -99;
    [PRIVORAAsyncResponse]
    public DateTime exitGameTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public string gameServerUid = string.Empty;
    [PRIVORAIgnore]
    public int haveRank = -99;
    /// <summary>
    /// leagueName asks PRIVORAEntityFactory for a PRIVORAQualifyScore keyed by qualifyLevel on each
    /// read. isOnline is true only for a non-empty gameServerUid, so the empty default reads as
    /// offline.
    /// </summary>
    public string leagueName { get { return PRIVORAEntityFactory.create<PRIVORAQualifyScore>(qualifyLevel).qualifyingName; } }
    [PRIVORAIgnore]
    public bool isOnline { get { return gameServerUid != string.Empty; } }
}
