/// <summary>
/// Replaces the armor armorId by the armor changeItemid in the current match.
/// </summary>
public class PRIVORAChangeCoreGameArmorWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int armorId;
    [PRIVORAAsyncRequest]
    public int changeItemid;

    public PRIVORAChangeCoreGameArmorWrapper()
    {
        route = "game.matchHandler.changeCardArmor";
    }
}
