/*
 * Requests strength accumulated activity info for activityId: tier steps, accumulated days, start
 * and end times as strings, and endTimeType.
 */
using System;

public class StrengthForAccumulatedWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public AsyncActivities[] steps;
    [CCAsyncResponse]
    public int accumulatedDays;
    [CCAsyncResponse]
    public String startTime;
    [CCAsyncResponse]
    public String endTime;
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public int endTimeType;

    public StrengthForAccumulatedWrapper()
    {
        this.route = "game.paymentHandler.strengthForAccumulated";
    }

    /// <summary>
    /// When IFix reports patch 21385, the patch runs instead and the base sync is skipped; toe
    /// always runs the base sync directly.
    /// </summary>
    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21385))
{
IFix.WrappersManagerImpl.GetPatch(21385).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void toe()
    {
        base.syncToMemory();
    }
}
