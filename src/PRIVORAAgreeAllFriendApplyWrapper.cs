/*
 * Wrapper for route game.friendHandler.agreeAllFriendApply that sends the clubIds array in one
 * request; syncToMemory only calls the base.
 */
using UnityEngine;

public class PRIVORAAgreeAllFriendApplyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int[] clubIds;

    public PRIVORAAgreeAllFriendApplyWrapper()
    {
        this.route = "game.friendHandler.agreeAllFriendApply";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
