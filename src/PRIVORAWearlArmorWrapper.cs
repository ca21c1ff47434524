/// <summary>
/// Puts the armor armorId on cardId in the current match.
/// </summary>
public class PRIVORAWearlArmorWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int cardId;
    [PRIVORAAsyncRequest]
    public int armorId;

    public PRIVORAWearlArmorWrapper()
    {
        route = "game.matchHandler.wearlArmor";
    }
}
