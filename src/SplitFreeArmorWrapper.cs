/// <summary>
/// Splits the free armor freeArmorId; the reply carries the materials gained.
/// </summary>
public class SplitFreeArmorWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int freeArmorId;
    [CCAsyncResponse]
    public ItemGroup itemGroup;

    public SplitFreeArmorWrapper()
    {
        this.route = "game.freeArmorHandler.splitFreeArmor";
    }
}
