/// <summary>
/// Buys a league-match shop entry by shopLeagueId, writes the returned isSoldOut onto the entry in
/// shopLeagueItemsContext whose id equals itemContextId, then notifies club listeners.
/// </summary>
public class BuyShopLeagueWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int shopLeagueId;
    [CCAsyncResponse]
    public int itemContextId;
    [CCAsyncResponse]
    public bool isSoldOut;



    public BuyShopLeagueWrapper()
    {
        route = "game.shopHandler.buyShopLeagueMatch";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // The first match wins, and an unknown itemContextId changes nothing.
        foreach (var item in GM.current.playerClub.shopLeagueItemsContext)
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
