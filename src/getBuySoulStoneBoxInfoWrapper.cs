/*
 * Requests soul-stone box activity info for activityId: tier steps, start and end times as
 * strings, and endTimeType.
 */
using System;

public class getBuySoulStoneBoxInfoWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public AsyncActivities[] steps;
    [CCAsyncResponse]
    public String startTime;
    [CCAsyncResponse]
    public String endTime;
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public int endTimeType;

    public getBuySoulStoneBoxInfoWrapper()
    {
        this.route = "game.paymentHandler.getBuySoulStoneBoxInfo";
    }

    /// <summary>
    /// When IFix reports patch 21372, the patch runs in place of this body and the base sync is
    /// skipped; tnr always runs the base sync.
    /// </summary>
    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21372))
{
IFix.WrappersManagerImpl.GetPatch(21372).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tnr()
    {
        base.syncToMemory();
    }
}
