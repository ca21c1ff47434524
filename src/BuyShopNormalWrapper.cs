/// <summary>
/// Buys a normal-shop entry by shopNormalId, sets isSoldOut on the shopNormalItemsContext entry
/// whose id equals itemContextId, and then notifies club listeners.
/// </summary>
public class BuyShopNormalWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int shopNormalId;
    [CCAsyncResponse]
    public int itemContextId;
    [CCAsyncResponse]
    public bool isSoldOut;



    public BuyShopNormalWrapper()
    {
        route = "game.shopHandler.buyShopNormal";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // The first match wins; when no entry matches, the list is left as it was.
        foreach (var item in GM.current.playerClub.shopNormalItemsContext)
        {
            if (item.id == itemContextId)
            {
                item.isSoldOut = isSoldOut;
                break;
            }
        }

        GM.current.playerClub.invokeEventListeners();
    }
}
