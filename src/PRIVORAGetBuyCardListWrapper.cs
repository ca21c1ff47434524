/// <summary>
/// Reads the match card shop: its cards, the refresh price, the free refreshes left and whether
/// refreshing is locked.
/// </summary>
public class PRIVORAGetBuyCardListWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncResponse]
    public DFCbuyCardInfo[] buyCardList;
    [PRIVORAAsyncResponse]
    public int refreshNumber;
    [PRIVORAAsyncResponse]
    public int freeRefreshNumber;
    [PRIVORAAsyncResponse]
    public int isLockRefreshCard;

    public PRIVORAGetBuyCardListWrapper()
    {
        route = "game.matchHandler.getBuyCardList";
    }
}
