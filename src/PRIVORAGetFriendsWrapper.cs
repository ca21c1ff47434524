/*
 * Wrapper for route game.friendHandler.getFriends that receives friends, stranger friends and the
 * server time.
 */
using System;
using UnityEngine;

public class PRIVORAGetFriendsWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncFriend[] friends;
    [PRIVORAAsyncResponse]
    public PRIVORAAsyncFriend[] strangerFriends;
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    public PRIVORAGetFriendsWrapper()
    {
        this.route = "game.friendHandler.getFriends";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // default_time means the response carried no time, so in that case the club's server time
        // and time difference are left as they were.
        if (serverCurrentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = this.serverCurrentTime;
            DFCGM.current.PRIVORAPlayerClub.SetTimeDifference();
        }
    }
}
