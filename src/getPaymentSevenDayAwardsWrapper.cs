/// <summary>
/// Claims a seven-day payment award for taskId within activityId, and no reply fields are declared;
/// syncToMemory defers to IFix patch 21375 when present and otherwise runs the base sync.
/// </summary>
public class getPaymentSevenDayAwardsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncRequest]
    public int taskId;

    public getPaymentSevenDayAwardsWrapper()
    {
        this.route = "game.paymentHandler.getPaymentSevenDayAwards";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21375))
{
IFix.WrappersManagerImpl.GetPatch(21375).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tnu()
    {
        base.syncToMemory();
    }
}
