/// <summary>
/// Buys conversionNumber scout tickets with diamonds.
/// </summary>
public class diamondBuyScoutTicketWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int conversionNumber;

    public diamondBuyScoutTicketWrapper()
    {
        this.route = "game.itemHandler.diamondBuyScoutTicket";
    }
}
