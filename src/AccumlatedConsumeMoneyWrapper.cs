/*
 * Requests accumulated-consume activity data for activityId: the accumulated money, tier steps,
 * start and end times as strings, and endTimeType.
 */
using System;

public class AccumlatedConsumeMoneyWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int accumulatedMoney;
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

    public AccumlatedConsumeMoneyWrapper()
    {
        this.route = "game.paymentHandler.consumeForAccumulated";
    }

    /// <summary>
    /// When IFix reports patch 21377, the patch runs in place of this body and the base sync is
    /// skipped; tnw always runs the base sync directly.
    /// </summary>
    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21377))
{
IFix.WrappersManagerImpl.GetPatch(21377).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tnw()
    {
        base.syncToMemory();
    }
}
