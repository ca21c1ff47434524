/// <summary>
/// Handles a league-shop refresh: a non-null itemsContext replaces shopLeagueItemsContext, and
/// refreshCurrency updates the club's refreshCurrencyShop, which all shops share, unless it is
/// still -99.
/// </summary>
public class RefreshShopLeagueWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int refreshCurrency = -99;

    public RefreshShopLeagueWrapper()
    {
        route = "game.shopHandler.refreshShopLeagueMatch";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        if (itemsContext != null)
        {
            GM.current.playerClub.shopLeagueItemsContext = itemsContext;
        }
        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
    }
}
