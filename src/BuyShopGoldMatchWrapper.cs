/// <summary>
/// Buys one gold-match shop entry by shopGoldId, then marks the matching entry in the club's
/// shopGoldenAwardsItemsContext with the returned sold-out flag and notifies club listeners.
/// </summary>
public class BuyShopGoldMatchWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int shopGoldId;
    [CCAsyncResponse]
    public int itemContextId;
    [CCAsyncResponse]
    public bool isSoldOut;
    [CCAsyncResponse]
    public ItemGroup itemGroup;



    public BuyShopGoldMatchWrapper()
    {
        route = "game.shopHandler.buyShopGoldMatch";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // Linear search by id that stops at the first match; if no id matches, the list is left
        // unchanged but listeners still fire.
        foreach (var item in GM.current.playerClub.shopGoldenAwardsItemsContext)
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
