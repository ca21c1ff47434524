/// <summary>
/// Claims a level-payment award for taskId within activityId; no reply fields are declared.
/// syncToMemory defers to IFix patch 21394 when present and otherwise runs the base sync.
/// </summary>
public class getLevelRechargeAwardsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncRequest]
    public int taskId;

    public getLevelRechargeAwardsWrapper()
    {
        this.route = "game.paymentHandler.getLevelPaymentAwards";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21394))
{
IFix.WrappersManagerImpl.GetPatch(21394).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void ton()
    {
        base.syncToMemory();
    }
}
