/// <summary>
/// Sends activityId to the buyLevelDiamondAccumulated route, and no reply fields are declared;
/// syncToMemory defers to IFix patch 21382 when present and otherwise runs the base sync.
/// </summary>
public class BuyLevelDiamondAccumulatedWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int activityId;

    public BuyLevelDiamondAccumulatedWrapper()
    {
        this.route = "game.paymentHandler.buyLevelDiamondAccumulated";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21382))
{
IFix.WrappersManagerImpl.GetPatch(21382).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tob()
    {
        base.syncToMemory();
    }
}
