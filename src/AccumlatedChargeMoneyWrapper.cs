/*
 * Requests accumulated-charge activity data for activityId: the accumulated money, tier steps,
 * start and end times as strings, and endTimeType.
 */
using System;

public class AccumlatedChargeMoneyWrapper : SyncToMemoryObject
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

    public AccumlatedChargeMoneyWrapper()
    {
        this.route = "game.paymentHandler.paymentForAccumulated";
    }

    /// <summary>
    /// When IFix reports patch 21376, the patch runs in place of this body and the base sync is
    /// skipped; tnv always runs the base sync directly.
    /// </summary>
    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21376))
{
IFix.WrappersManagerImpl.GetPatch(21376).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tnv()
    {
        base.syncToMemory();
    }
}
