/*
 * Wrapper for route game.friendHandler.getRecommendFriend that receives suggested clubs in
 * recommendClubs; syncToMemory only calls the base.
 */
using UnityEngine;

public class PRIVORAGetRecommendFriendWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncFriend[] recommendClubs;

    public PRIVORAGetRecommendFriendWrapper()
    {
        this.route = "game.friendHandler.getRecommendFriend";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
