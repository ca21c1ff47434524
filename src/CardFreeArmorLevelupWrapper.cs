/// <summary>
/// Levels up the free armor worn in slot armorIndex of cardId with itemNum of the item
/// itemType/itemId.
/// </summary>
public class CardFreeArmorLevelupWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public int armorIndex;
    [CCAsyncRequest]
    public int itemId;
    [CCAsyncRequest]
    public ClassType itemType;
    [CCAsyncRequest]
    public int itemNum;

    public CardFreeArmorLevelupWrapper()
    {
        this.route = "game.freeArmorHandler.cardFreeArmorLevelup";
    }
}
