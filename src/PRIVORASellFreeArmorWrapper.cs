/// <summary>
/// Sells the free armor freeArmorId.
/// </summary>
public class PRIVORASellFreeArmorWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int freeArmorId;

    public PRIVORASellFreeArmorWrapper()
    {
        route = "game.freeArmorHandler.sellFreeArmor";
    }
}
