/// <summary>
/// Levels up the free armor worn in slot armorIndex of cardId by consuming materialFreeArmorId.
/// </summary>
public class CardFreeArmorLevelupByFreeArmorWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public int armorIndex;
    [CCAsyncRequest]
    public int materialFreeArmorId;

    public CardFreeArmorLevelupByFreeArmorWrapper()
    {
        this.route = "game.freeArmorHandler.cardFreeArmorLevelupByFreeArmor";
    }
}
