/*
 * Applies a waitMatchInfo message to the player club. syncToMemory copies each field only when it
 * differs from its sentinel: 0 for matchType, -99 for ids and default_time for times. A partial
 * message therefore leaves the other stored values as they were.
 */
using UnityEngine;
using System;

public class notifyClubWaitMatch : PRIVORASyncToMemoryObject
{
    // response:
    [PRIVORAAsyncResponse]
    public PRIVORAGameMatchType matchType;
    /// <summary>
    /// Tagged as both a request and a response field, unlike the others here.
    /// </summary>
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public int cupMatchId = -99;
    [PRIVORAAsyncResponse]
    public int roomId = -99;
    [PRIVORAAsyncResponse]
    public DateTime joinRoomEndTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public DateTime matchBeginTime = PRIVORAObj.default_time;

    public notifyClubWaitMatch()
    {
        route = "game.matchHandler.waitMatchInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // A matchType cast to 0 counts as not sent and leaves waitMatchType unchanged.
        if ((int)matchType != 0)
        {
            DFCGM.current.PRIVORAPlayerClub.waitMatchType = matchType;
        }

        if (roomId != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.waitRoomId = roomId;
        }

        if (serverCurrentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
            DFCGM.current.PRIVORAPlayerClub.SetTimeDifference();
        }

        if (joinRoomEndTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.waitJoinRoomEndTime = joinRoomEndTime;
        }

        // The notice board is shown only when both a match type and a room id arrived in this
        // message. For example, a nonzero matchType with roomId -99 sets the type but not the
        // flag.
        if ((int)matchType != 0 && roomId != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.showNoticeBoard = true;
        }

        if (cupMatchId != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.cupMatchId = cupMatchId;
        }

        if (matchBeginTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.waitMatchBeginTime = matchBeginTime;
        }
    }
}
