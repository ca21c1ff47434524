//*附魔接口
public class EnchantWrapper:SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;

    [CCAsyncRequest]
    public string arritemData; //格式：1:1;2:1;3:1

    [CCAsyncRequest]
    public int armorIndex;

    /// <summary>
    /// Sends cardId, the arritemData string and armorIndex to the enchant route; syncing adds
    /// nothing beyond the base class.
    /// </summary>
    public EnchantWrapper()
    {
        route = "game.cardHandler.cardArmorEnchantment";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
