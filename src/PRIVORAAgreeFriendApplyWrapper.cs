/*
 * Wrapper for route game.friendHandler.agreeFriendApply that sends a single applyClubId;
 * syncToMemory adds nothing beyond the base step.
 */
using UnityEngine;

public class PRIVORAAgreeFriendApplyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int applyClubId;

    public PRIVORAAgreeFriendApplyWrapper()
    {
        this.route = "game.friendHandler.agreeFriendApply";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
