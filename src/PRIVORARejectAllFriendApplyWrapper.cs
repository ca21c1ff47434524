/*
 * Wrapper for route game.friendHandler.rejectAllFriendApply that sends the clubIds array;
 * syncToMemory only calls the base step.
 */
using UnityEngine;

public class PRIVORARejectAllFriendApplyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int[] clubIds;

    public PRIVORARejectAllFriendApplyWrapper()
    {
        this.route = "game.friendHandler.rejectAllFriendApply";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
