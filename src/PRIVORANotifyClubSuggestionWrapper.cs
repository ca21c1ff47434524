/*
 * Holds the fields of a club suggestion reply: content, time, a close value and the replying GM,
 * using the base sync only.
 */
using System;
using UnityEngine;

public class PRIVORANotifyClubSuggestionWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public string replyContent;
    [PRIVORAAsyncResponse]
    public DateTime time;
    [PRIVORAAsyncResponse]
    public int close = -99;
    [PRIVORAAsyncResponse]
    public string replyGm = string.Empty;
}
