/*
 * Requests double-day activity info for activityId: start and end times as strings, the doubleDay
 * integers, per-day time strings, and the server's current time.
 */
using System;

public class GetDoubleDayActivityInfo : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public String startTime;
    [CCAsyncResponse]
    public String endTime;
    [CCAsyncResponse]
    public int[] doubleDay;
    [CCAsyncResponse]
    public DateTime serverCurrentTime;
    [CCAsyncResponse]
    public String[] doubleDayTime;
    public GetDoubleDayActivityInfo()
    {
        this.route = "game.playerHandler.getDoubleDayActivityInfo";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21392))
{
IFix.WrappersManagerImpl.GetPatch(21392).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
        // Copied with no sentinel check, so whatever serverCurrentTime holds, even the DateTime
        // default, replaces playerClub's value.
        GM.current.playerClub.serverCurrentTime = serverCurrentTime;
    }

    public void tol()
    {
        base.syncToMemory();
    }
}
