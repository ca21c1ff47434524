/// <summary>
/// Buys the match cards cardIds.
/// </summary>
public class DFCbuyCardstWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int[] cardIds;

    public DFCbuyCardstWrapper()
    {
        route = "game.matchHandler.buyMatchCard";
    }
}
