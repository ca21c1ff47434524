/// <summary>
/// Exchanges for the blessing prop itemId.
/// </summary>
public class PRIVORAExchangePropWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int itemId;

    public PRIVORAExchangePropWrapper()
    {
        route = "game.matchHandler.exchangeProp";
    }
}
