/*
 * Fetches spring change-dress activity info for activityId: start and end times as strings and an
 * integer awardStartIndex.
 */
using System;

public class SpringChangeDressActivityInfo : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public String startTime;
    [CCAsyncResponse]
    public String endTime;
    [CCAsyncResponse]
    public int awardStartIndex;

    public SpringChangeDressActivityInfo()
    {
        this.route = "game.shopHandler.springChangeDressActivityInfo";
    }
}
