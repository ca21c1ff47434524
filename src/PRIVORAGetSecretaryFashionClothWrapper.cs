/*
 * Requests secretary fashion cloth info and, when a server time comes back, stores it on the
 * player club.
 */
using System;


public class PRIVORAGetSecretaryFashionClothWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORAGetSecretaryFashionClothWrapper()
    {
        route = "game.clothRoomHandler.getSecretaryFashionClothInfo";
    }
    
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    public override void syncToMemory()
    {
        base.syncToMemory();
        // default_time marks a value that was not received, so the club's time stays unchanged.
        if (serverCurrentTime != PRIVORAObj.default_time) 
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = serverCurrentTime;
        }
    }
}
