/*
 * Holds two request wrappers and two match record types. PRIVORAGetAllMatchItemsWrapper's
 * syncToMemory stores the server time when one came back, replaces the player club's matchItems,
 * then refreshes the UI hotspot. PRIVORASetSocietyMatchStartLineupWrapper only sends a match type
 * and index and reads back a state. PRIVORAMatchItemInfo and PRIVORASysMatchItemInfo are response
 * records whose fields default to -99, empty or PRIVORAObj.default_time.
 */
using UnityEngine;
using System;

public class PRIVORAGetAllMatchItemsWrapper : PRIVORASyncToMemoryObject
{
    // response:
    [PRIVORAAsyncResponse]
    public PRIVORAMatchItemInfo[] matchItems;

    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    public PRIVORAGetAllMatchItemsWrapper()
    {
        route = "game.matchHandler.getAllMatchItems";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // A serverCurrentTime still equal to PRIVORAObj.default_time means no time arrived, so
        // both the stored time and SetTimeDifference are skipped. SetTimeDifference runs only
        // after the new time is stored.
        if (serverCurrentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
            DFCGM.current.PRIVORAPlayerClub.SetTimeDifference();
        }
        // Stored even when null or empty, replacing any earlier list. RefreshHotspot runs after
        // the list is replaced.
        DFCGM.current.PRIVORAPlayerClub.matchItems = matchItems;
        CMM.current.ui.RefreshHotspot();
    }
}

/// <summary>
/// Has no syncToMemory override, so this class writes nothing from its state response to the player
/// club.
/// </summary>
public class PRIVORASetSocietyMatchStartLineupWrapper : PRIVORASyncToMemoryObject
{
    // request:
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int selectIndex;
    [PRIVORAAsyncResponse]
    public int state = -99;

    public PRIVORASetSocietyMatchStartLineupWrapper()
    {
        route = "game.societyMatchHandler.setSocietyMatchLineupId";
    }
}

/// <summary>
/// One entry of the matchItems array. timer defaults to PRIVORAObj.default_time, the strings to
/// empty, and every int field to -99.
/// </summary>
public class PRIVORAMatchItemInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int type = -99;
    [PRIVORAAsyncResponse]
    public int matchType = -99;
    [PRIVORAAsyncResponse]
    public string matchName = string.Empty;
    [PRIVORAAsyncResponse]
    public string timerName = string.Empty;
    [PRIVORAAsyncResponse]
    public DateTime timer = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int stage = -99;
    [PRIVORAAsyncResponse]
    public int state = -99;
    [PRIVORAAsyncResponse]
    public int enterGame = -99;
    [PRIVORAAsyncResponse]
    public int matchId = -99;
    [PRIVORAAsyncResponse]
    public int activityId = -99;
}

/// <summary>
/// A smaller record with only stage, state and activityId, each defaulting to -99.
/// </summary>
public class PRIVORASysMatchItemInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int stage = -99;
    [PRIVORAAsyncResponse]
    public int state = -99;
    [PRIVORAAsyncResponse]
    public int activityId = -99;
}
