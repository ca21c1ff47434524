/// <summary>
/// Loads the society shop and replaces shopSocietyItemsContext, refreshCurrencyShop and shopList in
/// the club, each only when it was supplied.
/// </summary>
public class ShopSocietyWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int[] shopList;
    [CCAsyncResponse]
    public int refreshCurrency = -99;

    public ShopSocietyWrapper()
    {
        route = "game.shopHandler.getShopSociety";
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
        // Both null and an empty array are treated as no list, and the previous list is kept.
        if (shopList != null && shopList.Length != 0)
        {
            GM.current.playerClub.shopList = shopList;
        }
    }
}
