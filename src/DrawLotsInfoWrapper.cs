/*
 * Requests draw-lots info for activityId; the reply fills state, start and end times as strings,
 * and drawLotsItemId.
 */
using System;

public class DrawLotsInfoWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public int state;
    [CCAsyncResponse]
    public String startTime;
    [CCAsyncResponse]
    public String endTime;
    [CCAsyncResponse]
    public int drawLotsItemId;

    public DrawLotsInfoWrapper()
    {
        this.route = "game.festivalHandler.drawLotsInfo";
    }
}
