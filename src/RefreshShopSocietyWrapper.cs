/// <summary>
/// Handles a society-shop refresh: a non-null itemsContext replaces shopSocietyItemsContext, and
/// refreshCurrency updates the club's shared refreshCurrencyShop unless it stays -99.
/// </summary>
public class RefreshShopSocietyWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int refreshCurrency = -99;

    public RefreshShopSocietyWrapper()
    {
        route = "game.shopHandler.refreshShopSociety";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        if (itemsContext != null)
        {
            GM.current.playerClub.shopSocietyItemsContext = itemsContext;
        }
        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
    }
}
