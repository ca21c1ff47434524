/*
 * Requests level-up accumulated activity info for activityId: tier steps, accumulated days, start
 * and end times as strings, and endTimeType.
 */
using System;

public class LevelUpForAccumulatedWrapper : SyncToMemoryObject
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

    public LevelUpForAccumulatedWrapper()
    {
        this.route = "game.paymentHandler.levelUpForAccumulated";
    }

    /// <summary>
    /// When IFix reports patch 21383, the patch runs instead and the base sync is skipped; toc
    /// always runs the base sync directly.
    /// </summary>
    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21383))
{
IFix.WrappersManagerImpl.GetPatch(21383).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void toc()
    {
        base.syncToMemory();
    }
}
