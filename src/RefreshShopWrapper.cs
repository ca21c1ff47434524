/// <summary>
/// Refreshes the shop named by shopType. Only ShopArenaBoard stores the returned itemsContext, into
/// shopArenaItemsContext; for other types the items are dropped, while refreshCurrency is still
/// applied whenever it differs from -99.
/// </summary>
public class RefreshShopWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public ShopBoardType shopType;

    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int refreshCurrency = -99;

    public RefreshShopWrapper()
    {
        route = "game.shopHandler.refreshShop";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        if (itemsContext != null)
        {
            if (shopType == ShopBoardType.ShopArenaBoard)
            {
                GM.current.playerClub.shopArenaItemsContext = itemsContext;
            }
        }

        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
    }
}
