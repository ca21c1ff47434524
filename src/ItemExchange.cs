/// <summary>
/// Sends itemExchangeId and count to the itemExchange route and receives the resulting items in
/// itemGroup; syncToMemory defers to IFix patch 21390 when present and otherwise runs the base
/// sync.
/// </summary>
public class ItemExchange : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int itemExchangeId;
    [CCAsyncRequest]
    public int count;
    [CCAsyncResponse]
    public ItemGroup itemGroup;

    public ItemExchange()
    {
        this.route = "game.itemHandler.itemExchange";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21390))
{
IFix.WrappersManagerImpl.GetPatch(21390).__Gen_Wrap_2(this);
return;
}
        base.syncToMemory();
    }

    public void toj()
    {
        base.syncToMemory();
    }
}
