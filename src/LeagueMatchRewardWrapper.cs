/*
 * Requests league-home accumulated activity info for activityId: tier steps, start and end times
 * as strings, and endTimeType.
 */
using System;

public class LeagueMatchRewardWrapper : SyncToMemoryObject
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

    public LeagueMatchRewardWrapper()
    {
        this.route = "game.paymentHandler.leagueHomeForAccumulated";
    }

    /// <summary>
    /// When IFix reports patch 21387, the patch runs in place of the base sync; tog always runs the
    /// base sync.
    /// </summary>
    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21387))
{
IFix.WrappersManagerImpl.GetPatch(21387).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tog()
    {
        base.syncToMemory();
    }
}
