/*
 * Sends teamId and societyId and receives a clubIds array. syncToMemory adds nothing to the base
 * call, so the ids are read from the wrapper itself.
 */
using UnityEngine;

public class PRIVORAGetSelectedClubIdsWrapper : PRIVORASyncToMemoryObject
{
    // request:
    [PRIVORAAsyncRequest]
    public int teamId;
    // response:
    [PRIVORAAsyncResponse]
    public int[] clubIds;
    [PRIVORAAsyncRequest]
    public int societyId = -99;

    public PRIVORAGetSelectedClubIdsWrapper()
    {
        route = "game.societyMatchHandler.getSelectedClubIds";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
