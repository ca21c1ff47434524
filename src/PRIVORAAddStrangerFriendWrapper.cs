/*
 * Wrapper for route game.friendHandler.addStrangerFriend with no fields of its own; syncToMemory
 * only calls the base.
 */
using UnityEngine;

public class PRIVORAAddStrangerFriendWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORAAddStrangerFriendWrapper()
    {
        this.route = "game.friendHandler.addStrangerFriend";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
