/// <summary>
/// Buys a soul-stone box for taskId within activityId and receives items in itemGroupStr;
/// syncToMemory runs IFix patch 21373 when present and otherwise the base sync.
/// </summary>
public class buySoulStoneBoxWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int activityId;
    [CCAsyncRequest]
    public int taskId;
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;

    public buySoulStoneBoxWrapper()
    {
        this.route = "game.paymentHandler.buySoulStoneBox";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21373))
{
IFix.WrappersManagerImpl.GetPatch(21373).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void tns()
    {
        base.syncToMemory();
    }
}
