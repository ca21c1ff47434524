/*
 * Wrapper for route game.friendHandler.addFriendApply that sends applyClubId; its syncToMemory
 * only calls the base.
 */
using UnityEngine;

public class PRIVORAAddFriendApplyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int applyClubId;

    public PRIVORAAddFriendApplyWrapper()
    {
        this.route = "game.friendHandler.addFriendApply";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
