/// <summary>
/// Levels up the free armor freeArmorId with itemNum of the item itemType/itemId.
/// </summary>
public class FreeArmorLevelupWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int freeArmorId;
    [CCAsyncRequest]
    public int itemId;
    [CCAsyncRequest]
    public ClassType itemType;
    [CCAsyncRequest]
    public int itemNum;

    public FreeArmorLevelupWrapper()
    {
        this.route = "game.freeArmorHandler.freeArmorLevelup";
    }
}
