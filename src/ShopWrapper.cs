/// <summary>
/// Generic shop fetch: the request carries shopType, and the returned item array goes to the club
/// field for that board, one of seven types. Any other type stores no items. The arena and golden
/// awards fields are the same ones the dedicated shop wrappers fill, so the buy wrappers work on
/// items from either path. refreshCurrencyShop and shopList are applied regardless of shopType,
/// with the same -99 and non-empty checks.
/// </summary>
public class ShopWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemsContext[] itemsContext;
    [CCAsyncResponse]
    public int[] shopList;
    [CCAsyncRequest]
    public ShopBoardType shopType;
    [CCAsyncResponse]
    public int refreshCurrency = -99;

    public ShopWrapper()
    {
        route = "game.shopHandler.getShop";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // Items are dropped entirely when null. The if chain matches at most one type, because
        // every test compares the same shopType value.
        if (itemsContext != null)
        {
            if (shopType == ShopBoardType.ShopArenaBoard)
            {
                GM.current.playerClub.shopArenaItemsContext = itemsContext;
            }
            if (shopType == ShopBoardType.ShopSocietyBoard)
            {
                GM.current.playerClub.shopSocietyItemsContext = itemsContext;
            }
            if (shopType == ShopBoardType.ShopGoldenAwardsBoard)
            {
                GM.current.playerClub.shopGoldenAwardsItemsContext = itemsContext;
            }
            if (shopType == ShopBoardType.ShopLeagueBoard)
            {
                GM.current.playerClub.shopLeagueItemsContext = itemsContext;
            }
            if (shopType == ShopBoardType.ShopNormalBoard)
            {
                GM.current.playerClub.shopNormalItemsContext = itemsContext;
            }
            if (shopType == ShopBoardType.ShopMysticBoard)
            {
                GM.current.playerClub.shopMysticItemsContext = itemsContext;
            }
            if (shopType == ShopBoardType.ShopRichBoard)
            {
                GM.current.playerClub.shopRichItemsContext = itemsContext;
            }
        }

        if (refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyShop = refreshCurrency;
        }
        if (shopList != null && shopList.Length != 0)
        {
            GM.current.playerClub.shopList = shopList;
        }
    }

}
