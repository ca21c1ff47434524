/// <summary>
/// Composes itemNumber of the item itemType/itemId from its debris.
/// </summary>
public class PRIVORAItemCompositeWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAClassType itemType;
    [PRIVORAAsyncRequest]
    public int itemId;
    [PRIVORAAsyncRequest]
    public int itemNumber;

    public PRIVORAItemCompositeWrapper()
    {
        route = "game.itemHandler.compositeItem";
    }
}
