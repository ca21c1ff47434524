/*
 * Wrapper for route game.friendHandler.getFriendsApply that receives the pending friend
 * applications in friendsApply and has no request fields.
 */
using UnityEngine;

public class PRIVORAGetFriendsApplyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAApplyFriend[] friendsApply;

    public PRIVORAGetFriendsApplyWrapper()
    {
        this.route = "game.friendHandler.getFriendsApply";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
