/// <summary>
/// Refreshes the match card shop.
/// </summary>
public class PRIVORARefreshCardListtWrapper : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// matchType is the only request field here; buyCardList and both refresh counts are marked as
    /// response fields.
    /// </summary>
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncResponse]
    public DFCbuyCardInfo[] buyCardList;
    [PRIVORAAsyncResponse]
    public int refreshNumber;
    [PRIVORAAsyncResponse]
    public int freeRefreshNumber;

    public PRIVORARefreshCardListtWrapper()
    {
        // Set in the constructor, so every instance of this wrapper carries this route.
        route = "game.matchHandler.refreshCardList";
    }
}
