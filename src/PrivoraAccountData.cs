/*
 * Account record filled from an async response: device id, last IP, bind flag, login count and
 * channel id.
 */
using System;
using LitJson;
using UnityEngine;

[Serializable]
public class PRIVORAAccountData : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse] public string imei;
    [PRIVORAAsyncResponse] public string lastIP;
    [PRIVORAAsyncResponse] public bool isBind;
    [PRIVORAAsyncResponse] public int loginCount;
    [PRIVORAAsyncResponse] public int channelId;
}
