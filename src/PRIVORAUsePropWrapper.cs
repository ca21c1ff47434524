/// <summary>
/// Uses the blessing prop itemId (on cardId where it needs one); the reply carries the match buff
/// now active and any rank score gained.
/// </summary>
public class PRIVORAUsePropWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int itemId;
    [PRIVORAAsyncRequest]
    public int cardId;
    [PRIVORAAsyncResponse]
    public PRIVORARandomAttrs nowMatchAttrs;
    [PRIVORAAsyncResponse]
    public int getRankScore;

    public PRIVORAUsePropWrapper()
    {
        route = "game.matchHandler.useProp";
    }
}
