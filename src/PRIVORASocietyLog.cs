/*
 * One society log entry, holding the acting club, a PRIVORASocietyLogType, a time defaulting to
 * default_time, and extra details in a PRIVORASocietyLogOtherInfo.
 */
using UnityEngine;
using System;


public class PRIVORASocietyLog : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public string clubName;
    [PRIVORAAsyncResponse]
    public int clubId;
    [PRIVORAAsyncResponse]
    public PRIVORASocietyLogType logType;
    [PRIVORAAsyncResponse]
    public DateTime logTime = PRIVORAObj.default_time;
    [PRIVORAAsyncResponse]
    public PRIVORASocietyLogOtherInfo otherInfo;
}
