//*一键附魔接口
public class EnchantOneKeyWrapper:SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;

    [CCAsyncRequest]
    public int armorIndex;

    /// <summary>
    /// Sends cardId and armorIndex to the one-key enchant route; syncing adds nothing beyond the
    /// base.
    /// </summary>
    public EnchantOneKeyWrapper ()
    {
        route = "game.cardHandler.cardArmorOneKeyEnchantment";
    }

    public override void syncToMemory ()
    {
        base.syncToMemory ();
    }
}
