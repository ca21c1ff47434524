/*
 * Sends a report to the toReport route: the reported club id, the chosen reason indices and the
 * free text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

[Serializable]
public class PRIVORAReportWrapper : PRIVORASyncToMemoryObject
{
    public PRIVORAReportWrapper()
    {
        route = "game.reportHandler.toReport";
    }

    [PRIVORAAsyncRequest]
    public int clubId;
    [PRIVORAAsyncRequest]
    public int[] reportIndexs;
    [PRIVORAAsyncRequest]
    public string content;
}
