/// <summary>
/// General buy request keyed by shopType and shopId. On sync it updates the sold-out flag only
/// inside shopArenaItemsContext, whatever shopType was sent, and then notifies club listeners;
/// itemGroup is received but not applied here.
/// </summary>
public class BuyShopWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public ShopBoardType shopType;
    [CCAsyncRequest]
    public int shopId;
    [CCAsyncResponse]
    public int itemContextId;
    [CCAsyncResponse]
    public bool isSoldOut;
    [CCAsyncResponse]
    public ItemGroup itemGroup;



    public BuyShopWrapper()
    {
        route = "game.shopHandler.buyShop";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // The search stops at the first entry whose id equals itemContextId.
        foreach (var item in GM.current.playerClub.shopArenaItemsContext)
        {
            if (item.id == itemContextId)
            {
                item.isSoldOut = isSoldOut;
                break;
            }
        }
        GM.current.playerClub.invokeEventListeners();
    }
}
