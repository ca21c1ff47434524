/// <summary>
/// Requests the contents of a shop box, chosen by shopId and shopType, and receives them as
/// itemInfos; syncToMemory adds nothing to the base behaviour.
/// </summary>
public class BuyShopItemsWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int shopId;
    [CCAsyncRequest]
    public ShopBoardType shopType;

    [CCAsyncResponse]
    public ItemGroup itemInfos;


    public BuyShopItemsWrapper()
    {
        route = "game.shopHandler.getShopBoxItems";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
