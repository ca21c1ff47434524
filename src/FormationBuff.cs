/*
 * Server-sent formation buff with start, end and server times. isEffective is true only when
 * formationId was set and endTime, from the same reply, is after serverCurrentTime.
 */
using System;


public class FormationBuff : CCAsyncNetEntity
{

    [CCIgnore]
    public bool isEffective{
        get{
            if (formationId != -99 && endTime > serverCurrentTime) return true;
            return false;
        }
    }

    [CCAsyncResponse]
    public int formationId = -99;

    [CCAsyncResponse]
    public DateTime startTime = CCObj.default_time;

    [CCAsyncResponse]
    public DateTime endTime = CCObj.default_time;

    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

}
