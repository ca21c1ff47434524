/// <summary>
/// Claims an every-day payment award for taskId within activityId and returns items in
/// itemGroupStr; syncToMemory runs IFix patch 21374 when present and otherwise the base sync.
/// </summary>
public class getPaymentEveryDayAwardsWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncRequest]
    public int taskId;

    public getPaymentEveryDayAwardsWrapper()
    {
        this.route = "game.paymentHandler.getPaymentEveryDayAwards";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21374))
{
IFix.WrappersManagerImpl.GetPatch(21374).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tnt()
    {
        base.syncToMemory();
    }
}
