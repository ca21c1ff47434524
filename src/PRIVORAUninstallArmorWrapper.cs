/// <summary>
/// Takes the armor armorId off cardId in the current match.
/// </summary>
public class PRIVORAUninstallArmorWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int cardId;
    [PRIVORAAsyncRequest]
    public int armorId;

    public PRIVORAUninstallArmorWrapper()
    {
        route = "game.matchHandler.uninstallArmor";
    }
}
