/*
 * Buff entry carried by lots replies; -99 ids and CCObj.default_time times mark values that were
 * not filled.
 */
using System;

public class LotBuffInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int itemId = -99;
    [CCAsyncResponse]
    public int propertyId = -99;
    [CCAsyncResponse]
    public DateTime startTime = CCObj.default_time;
    [CCAsyncResponse]
    public DateTime endTime = CCObj.default_time;
}
