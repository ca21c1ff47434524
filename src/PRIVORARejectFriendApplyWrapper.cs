/*
 * Wrapper for route game.friendHandler.rejectFriendApply that sends one applyClubId; syncToMemory
 * only calls the base step.
 */
using UnityEngine;

public class PRIVORARejectFriendApplyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int applyClubId;

    public PRIVORARejectFriendApplyWrapper()
    {
        this.route = "game.friendHandler.rejectFriendApply";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
