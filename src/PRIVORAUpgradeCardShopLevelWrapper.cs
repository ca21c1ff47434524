/// <summary>
/// Upgrades the match card shop; the reply carries the new level and card list.
/// </summary>
public class PRIVORAUpgradeCardShopLevelWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public int curCardShopLevel;
    [PRIVORAAsyncResponse]
    public DFCbuyCardInfo[] buyCardList;

    public PRIVORAUpgradeCardShopLevelWrapper()
    {
        route = "game.matchHandler.upgradeCardShopLevel";
    }
}
