/*
 * Receives the server's array of activity states and, on syncToMemory, hands it to the player club
 * through syncActiveStates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

[Serializable]
public class PRIVORAActivityStateWrapper : PRIVORASyncToMemoryObject
{

    [PRIVORAAsyncResponse]
    public PRIVORAActivityActiveState[] activeStates;

    public override void syncToMemory()
    {
        DFCGM.current.PRIVORAPlayerClub.syncActiveStates(activeStates);
    }

}
