/// <summary>
/// Splits the free armor freeArmorId; the reply carries the materials gained.
/// </summary>
public class PRIVORASplitFreeArmorWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int freeArmorId;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORASplitFreeArmorWrapper()
    {
        route = "game.freeArmorHandler.splitFreeArmor";
    }
}
