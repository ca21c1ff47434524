/// <summary>
/// Composes the free armor itemType/itemId.
/// </summary>
public class FreeArmorComposeWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int itemId;
    [CCAsyncRequest]
    public ClassType itemType;

    public FreeArmorComposeWrapper()
    {
        this.route = "game.freeArmorHandler.composeFreeArmor";
    }
}
