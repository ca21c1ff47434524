/// <summary>
/// Loads the mystic shop into GM.current.playerClub, copying items, refresh currency, shop list and
/// server time only when each differs from its not-sent marker. mysticCloseTime is received but not
/// stored anywhere.
/// </summary>
public class ShopMysticWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int[] shopList;
    [CCAsyncResponse]
    public int refreshCurrency = -99;
    [CCAsyncResponse]
    public System.DateTime mysticCloseTime = CCObj.default_time;
    [CCAsyncResponse]
    public System.DateTime serverCurrentTime = CCObj.default_time;
    public ShopMysticWrapper()
    {
        route = "game.shopHandler.getShopMystic";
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
        // The shared club shopList is replaced only by a non-empty array.
        if (shopList != null && shopList.Length != 0)
        {
            GM.current.playerClub.shopList = shopList;
        }
        // CCObj.default_time marks an unset timestamp, so the club's serverCurrentTime changes
        // only when the response carried one.
        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
    }

}
