/*
 * Wrapper for route game.friendHandler.searchFriend that sends friendName and receives matching
 * clubs in searchFriend; syncToMemory only calls the base.
 */
using UnityEngine;

public class PRIVORASearchFriendWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncFriend[] searchFriend;
    [PRIVORAAsyncRequest]
    public string friendName;

    public PRIVORASearchFriendWrapper()
    {
        this.route = "game.friendHandler.searchFriend";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
