/*
 * Requests gold-card-out activity info for activityId and receives start and end times as strings
 * plus endTimeType.
 */
using System;

public class GetGoldCardOutInfoWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public String startTime;
    [CCAsyncResponse]
    public String endTime;
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public int endTimeType;

    public GetGoldCardOutInfoWrapper()
    {
        this.route = "game.paymentHandler.getGoldCardOutInfo";
    }

    /// <summary>
    /// IFix patch 21389, when present, replaces this body; toi runs the base sync without checking
    /// for a patch.
    /// </summary>
    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21389))
{
IFix.WrappersManagerImpl.GetPatch(21389).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void toi()
    {
        base.syncToMemory();
    }
}
