/*
 * Requests level-diamond accumulated activity info for activityId: tier steps, accumulated days
 * and money, start and end times, and endTimeType.
 */
using System;

public class LevelDiamondForAccumulatedWrapper : SyncToMemoryObject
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
    /// <summary>
    /// Only this field starts at -99, so only it can show that the reply left it unfilled;
    /// syncToMemory adds nothing beyond the base sync unless IFix patch 21380 exists.
    /// </summary>
    [CCAsyncResponse]
    public int accumulatedMoney = -99;

    public LevelDiamondForAccumulatedWrapper()
    {
        this.route = "game.paymentHandler.levelDiamondForAccumulated";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21380))
{
IFix.WrappersManagerImpl.GetPatch(21380).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tnz()
    {
        base.syncToMemory();
    }
}
