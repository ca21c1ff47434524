/*
 * Requests level-payment activity info for activityId: tier steps, start and end times as strings,
 * and endTimeType.
 */
using System;

public class LevelRechargeWrapper : SyncToMemoryObject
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

    public LevelRechargeWrapper()
    {
        this.route = "game.paymentHandler.levelPaymentActivity";
    }

    /// <summary>
    /// When IFix reports patch 21393, the patch runs instead and the base sync is skipped; tom
    /// always runs the base sync.
    /// </summary>
    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21393))
{
IFix.WrappersManagerImpl.GetPatch(21393).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tom()
    {
        base.syncToMemory();
    }
}
