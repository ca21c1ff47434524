/// <summary>
/// Sells itemNumber of the item itemType/itemId.
/// </summary>
public class ItemSellWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public ClassType itemType;
    [CCAsyncRequest]
    public int itemId;
    [CCAsyncRequest]
    public int itemNumber;

    public ItemSellWrapper()
    {
        this.route = "game.itemHandler.sellItem";
    }
}
