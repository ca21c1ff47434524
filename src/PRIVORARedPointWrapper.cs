/*
 * Receives the server's red point array and hands it to the player club through syncRedPoints on
 * syncToMemory.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

[Serializable]
public class PRIVORARedPointWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORARedPoint[] redpoints;

    public override void syncToMemory()
    {
        DFCGM.current.PRIVORAPlayerClub.syncRedPoints(redpoints);
    }
}
