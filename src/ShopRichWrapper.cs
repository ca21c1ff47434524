/// <summary>
/// Loads the rich shop: a non-null itemsContext replaces shopRichItemsContext, and refreshCurrency
/// updates refreshCurrencyShop when it is not -99. richCloseTime is received but not copied, and no
/// shop list is handled.
/// </summary>
public class ShopRichWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int refreshCurrency = -99;
    [CCAsyncResponse]
    public System.DateTime richCloseTime = CCObj.default_time;

    public ShopRichWrapper()
    {
        route = "game.shopHandler.getShopRich";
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
