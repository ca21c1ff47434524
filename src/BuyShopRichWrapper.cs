/// <summary>
/// Buys a rich-shop entry by shopRichId, marks the shopRichItemsContext entry with id itemContextId
/// using the returned isSoldOut, and then notifies club listeners.
/// </summary>
public class BuyShopRichWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int shopRichId;
    [CCAsyncResponse]
    public int itemContextId;
    [CCAsyncResponse]
    public bool isSoldOut;

    public BuyShopRichWrapper()
    {
        route = "game.shopHandler.buyShopRich";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // A linear search that ends at the first matching id; an unknown id changes nothing.
        foreach (var item in GM.current.playerClub.shopRichItemsContext)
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
