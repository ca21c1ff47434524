/// <summary>
/// Handles a mystic-shop refresh: a non-null itemsContext replaces shopMysticItemsContext, and
/// refreshCurrency overwrites the shared refreshCurrencyShop unless it stays -99.
/// </summary>
public class RefreshShopMysticWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int refreshCurrency = -99;

    public RefreshShopMysticWrapper()
    {
        route = "game.shopHandler.refreshShopMystic";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        if (itemsContext != null)
        {
            GM.current.playerClub.shopMysticItemsContext = itemsContext;
        }
        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
    }
}
