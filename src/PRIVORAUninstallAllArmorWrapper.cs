/// <summary>
/// Takes every armor off cardId in the current match.
/// </summary>
public class PRIVORAUninstallAllArmorWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int cardId;

    public PRIVORAUninstallAllArmorWrapper()
    {
        route = "game.matchHandler.uninstallAllArmor";
    }
}
