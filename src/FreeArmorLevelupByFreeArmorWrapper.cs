/// <summary>
/// Levels up the free armor targetFreeArmorId by consuming materialFreeArmorId.
/// </summary>
public class FreeArmorLevelupByFreeArmorWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int targetFreeArmorId;
    [CCAsyncRequest]
    public int materialFreeArmorId;

    public FreeArmorLevelupByFreeArmorWrapper()
    {
        this.route = "game.freeArmorHandler.freeArmorLevelupByFreeArmor";
    }
}
