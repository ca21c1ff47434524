/// <summary>
/// Sells the free armor freeArmorId.
/// </summary>
public class SellFreeArmorWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int freeArmorId;

    public SellFreeArmorWrapper()
    {
        this.route = "game.freeArmorHandler.sellFreeArmor";
    }
}
