/*
 * Sends teamId and isMe, both defaulting to -99, and receives an oppositeSocietyClubs array.
 * syncToMemory only calls the base, so the array stays on this wrapper for callers to read.
 */
using UnityEngine;

public class PRIVORAGetEnemySocietyClubListWrapper : PRIVORASyncToMemoryObject
{
    // response:
    [PRIVORAAsyncResponse]
    public PRIVORAMatchSocietyClub[] oppositeSocietyClubs;
    [PRIVORAAsyncRequest]
    public int teamId = -99;
    [PRIVORAAsyncRequest]
    public int isMe = -99;

    public PRIVORAGetEnemySocietyClubListWrapper()
    {
        route = "game.societyMatchHandler.getEnemySocietyClubList";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
