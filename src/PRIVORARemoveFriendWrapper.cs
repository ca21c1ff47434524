/*
 * Wrapper for route game.friendHandler.removeFriend that sends friendId; syncToMemory only calls
 * the base step.
 */
using UnityEngine;

public class PRIVORARemoveFriendWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int friendId;

    public PRIVORARemoveFriendWrapper()
    {
        this.route = "game.friendHandler.removeFriend";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
