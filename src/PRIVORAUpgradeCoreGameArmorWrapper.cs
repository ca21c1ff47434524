/// <summary>
/// Upgrades the armor armorId; changeItemId is the armor it became, if any.
/// </summary>
public class PRIVORAUpgradeCoreGameArmorWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int armorId;
    [PRIVORAAsyncResponse]
    public int changeItemId;

    public PRIVORAUpgradeCoreGameArmorWrapper()
    {
        route = "game.matchHandler.upgradeArmor";
    }
}
