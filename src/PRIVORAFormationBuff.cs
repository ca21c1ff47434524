/*
 * Holds a temporary formation buff from the server: which formation, its start and end times, and
 * the server clock at that moment. isEffective treats formationId -99 as no buff and otherwise
 * checks endTime against serverCurrentTime.
 */
using UnityEngine;
using System;

public class PRIVORAFormationBuff : PRIVORAAsyncNetEntity
{
    //0，阵型ID开始时间   本机时间
    [PRIVORAAsyncResponse]
    public int formationId = -99;
    [PRIVORAAsyncResponse]
    public DateTime startTime = PRIVORAObj.default_time;

    //0，阵型ID结束时间   本机时间
    [PRIVORAAsyncResponse]
    public DateTime endTime = PRIVORAObj.default_time;
    //0，服务器时间
    [PRIVORAAsyncResponse]
    public DateTime serverCurrentTime = PRIVORAObj.default_time;

    [PRIVORAIgnore]
    public bool isEffective
    {
        get
        {
            if (this.formationId != -99 && this.endTime > this.serverCurrentTime)
                return true;
            return false;
        }
    }
}
