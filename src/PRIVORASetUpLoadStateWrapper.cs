/*
 * Sends an integer upload state to the server's setUpLoadState route.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

[Serializable]
public class PRIVORASetUpLoadStateWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORASetUpLoadStateWrapper()
    {
        route = "game.reportHandler.setUpLoadState";
    }

    [PRIVORAAsyncRequest]
    public int upLoadState;
}
