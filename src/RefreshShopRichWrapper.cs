/// <summary>
/// Handles a rich-shop refresh: a non-null itemsContext replaces shopRichItemsContext, and
/// refreshCurrency overwrites the shared refreshCurrencyShop unless it stays -99.
/// </summary>
public class RefreshShopRichWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int refreshCurrency = -99;

    public RefreshShopRichWrapper()
    {
        route = "game.shopHandler.refreshShopRich";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        if (itemsContext != null)
        {
            GM.current.playerClub.shopRichItemsContext = itemsContext;
        }
        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
    }
}
