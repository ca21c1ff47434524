/*
 * Wrapper for route game.friendHandler.getFirendLineup that sends friendClubId; syncToMemory only
 * calls the base step.
 */
using UnityEngine;

public class PRIVORAGetFirendLineupWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int friendClubId;

    public PRIVORAGetFirendLineupWrapper()
    {
        this.route = "game.friendHandler.getFirendLineup";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
