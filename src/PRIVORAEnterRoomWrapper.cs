/*
 * Carries no request fields. After the enterRoom response and the base sync, it calls
 * SetCurrentMatchType on the player club.
 */
using UnityEngine;

public class PRIVORAEnterRoomWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORAEnterRoomWrapper()
    {
        route = "game.matchHandler.enterRoom";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        DFCGM.current.PRIVORAPlayerClub.SetCurrentMatchType();
    }
}
