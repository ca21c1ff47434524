/// <summary>
/// Loads the league-match shop and replaces shopLeagueItemsContext, refreshCurrencyShop and the
/// club's shopList, each only when the response supplied it.
/// </summary>
public class ShopLeagueWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int[] shopList;
    [CCAsyncResponse]
    public int refreshCurrency = -99;

    public ShopLeagueWrapper()
    {
        route = "game.shopHandler.getShopLeagueMatch";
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
        // A null or empty shopList counts as absent, so the previous list is kept rather than
        // cleared.
        if (shopList != null && shopList.Length != 0)
        {
            GM.current.playerClub.shopList = shopList;
        }
    }
}
