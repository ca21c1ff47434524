/// <summary>
/// Sells itemNumber of the item itemType/itemId.
/// </summary>
public class PRIVORAItemSellWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAClassType itemType;
    [PRIVORAAsyncRequest]
    public int itemId;
    [PRIVORAAsyncRequest]
    public int itemNumber;

    public PRIVORAItemSellWrapper()
    {
        route = "game.itemHandler.sellItem";
    }
}
