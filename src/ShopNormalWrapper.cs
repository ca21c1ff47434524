/// <summary>
/// Loads the normal shop into the club's items, refresh currency and shop list, skipping any field
/// the response left at its marker.
/// </summary>
public class ShopNormalWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int refreshCurrency = -99;
    /// <summary>
    /// Starts as an empty array so syncToMemory can test Length directly; an empty list leaves the
    /// club's shopList untouched.
    /// </summary>
    [CCAsyncResponse]
    public int[] shopList = new int[0];

    public ShopNormalWrapper()
    {
        route = "game.shopHandler.getShopNormal";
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
        if (shopList.Length != 0)
        {
            GM.current.playerClub.shopList = shopList;
        }
    }
}
