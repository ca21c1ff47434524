/// <summary>
/// Handles a normal-shop refresh: a non-null itemsContext replaces shopNormalItemsContext, and
/// refreshCurrency overwrites the shared refreshCurrencyShop unless it stays -99.
/// </summary>
public class RefreshShopNormalWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int refreshCurrency = -99;

    public RefreshShopNormalWrapper()
    {
        route = "game.shopHandler.refreshShopNormal";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        if (itemsContext != null)
        {
            GM.current.playerClub.shopNormalItemsContext = itemsContext;
        }
        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
    }
}
