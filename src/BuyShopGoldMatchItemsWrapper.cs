/// <summary>
/// Request wrapper for buying gold-match shop items: it sends shopGoldId and receives itemInfos,
/// and syncToMemory adds nothing beyond the base behaviour.
/// </summary>
public class BuyShopGoldMatchItemsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int shopGoldId;
    [CCAsyncResponse]
    public ItemGroup itemInfos;


    public BuyShopGoldMatchItemsWrapper()
    {
        route = "game.shopHandler.buyShopGoldMatchItems";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
