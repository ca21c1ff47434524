/// <summary>
/// Composes itemNumber of the item itemType/itemId from its debris.
/// </summary>
public class ItemCompositeWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public ClassType itemType;
    [CCAsyncRequest]
    public int itemId;
    [CCAsyncRequest]
    public int itemNumber;

    public ItemCompositeWrapper()
    {
        this.route = "game.itemHandler.compositeItem";
    }
}
