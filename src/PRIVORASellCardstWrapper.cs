/// <summary>
/// Sells the match cards cardIds; isResult non-zero means the server refused.
/// </summary>
public class PRIVORASellCardstWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int[] cardIds;
    [PRIVORAAsyncResponse]
    public int isResult;

    public PRIVORASellCardstWrapper()
    {
        route = "game.matchHandler.sellMatchCard";
    }
}
