/// <summary>
/// Claims a payment-accumulated award for taskId within activityId and returns the granted items in
/// itemGroupStr; syncToMemory runs IFix patch 21378 when present and otherwise the base sync.
/// </summary>
public class GetPaymentAccumulatedAwards : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int taskId;
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;

    public GetPaymentAccumulatedAwards()
    {
        this.route = "game.paymentHandler.getPaymentAccumulatedAwards";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21378))
{
IFix.WrappersManagerImpl.GetPatch(21378).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tnx()
    {
        base.syncToMemory();
    }
}
