/*
 * One entry of the suggestion conversation list. An Id of 0 means a new conversation, and a status
 * of 0 means the current one.
 */
using System;
using UnityEngine;

public class PRIVORASuggestionId : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int Id = -99;
    [PRIVORAAsyncResponse]
    public DateTime time = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public int status = -99;
}
