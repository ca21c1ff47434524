/// <summary>
/// Puts the free armor id (itemType/itemId) on slot armorIndex of cardId.
/// </summary>
public class FreeArmorEquipWrapper : SyncToMemoryObject
{
    /// <summary>
    /// The free armor's own id, sent with the request.
    /// </summary>
    [CCAsyncRequest]
    public override int id { get; set; }
    [CCAsyncRequest]
    public int itemId;
    [CCAsyncRequest]
    public ClassType itemType;
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public int armorIndex;

    public FreeArmorEquipWrapper()
    {
        this.route = "game.freeArmorHandler.equip";
    }
}
