/*
 * Queries the server's getUpLoadState route and receives a single integer upload state into
 * upLoadState.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

[Serializable]
public class PRIVORAGetUpLoadStateWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORAGetUpLoadStateWrapper()
    {
        route = "game.reportHandler.getUpLoadState";
    }

    [PRIVORAAsyncResponse]
    public int upLoadState;
}
