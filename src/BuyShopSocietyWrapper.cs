/// <summary>
/// Buys a society-shop entry by shopSocietyId, applies the returned isSoldOut to the
/// shopSocietyItemsContext entry with id itemContextId, and then notifies club listeners.
/// </summary>
public class BuyShopSocietyWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int shopSocietyId;
    [CCAsyncResponse]
    public int itemContextId;
    [CCAsyncResponse]
    public bool isSoldOut;

    public BuyShopSocietyWrapper()
    {
        route = "game.shopHandler.buyShopSociety";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // The first entry with a matching id is updated; if none matches, the list is untouched.
        foreach (var item in GM.current.playerClub.shopSocietyItemsContext)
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
