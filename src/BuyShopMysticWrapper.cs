/// <summary>
/// Buys a mystic-shop entry by shopMysticId, copies the returned isSoldOut onto the
/// shopMysticItemsContext entry with id itemContextId, and then notifies club listeners.
/// </summary>
public class BuyShopMysticWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int shopMysticId;
    [CCAsyncResponse]
    public int itemContextId;
    [CCAsyncResponse]
    public bool isSoldOut;



    public BuyShopMysticWrapper()
    {
        route = "game.shopHandler.buyShopMystic";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // The search stops at the first matching id; if no id matches, only the listener call
        // below has any effect.
        foreach (var item in GM.current.playerClub.shopMysticItemsContext)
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
