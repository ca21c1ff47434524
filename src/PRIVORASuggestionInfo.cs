/*
 * One message in a suggestion conversation. An empty replyGm marks it as sent by the player's
 * club, and any other value as an official reply. Unset numbers stay at -99.
 */
using System;
using UnityEngine;

public class PRIVORASuggestionInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int Id = -99;
    [PRIVORAAsyncResponse]
    public int clubId = -99;
    [PRIVORAAsyncResponse]
    public int serverId = -99;
    [PRIVORAAsyncResponse]
    public int suggestionId = -99;
    [PRIVORAAsyncResponse]
    public string replyGm = string.Empty;
    [PRIVORAAsyncResponse]
    public string replyContent = string.Empty;
    [PRIVORAAsyncResponse]
    public DateTime time = PRIVORAObj.default_time;
}
