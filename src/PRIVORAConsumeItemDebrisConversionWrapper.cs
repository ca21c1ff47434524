/// <summary>
/// Turns itemNumber pieces of the consumable debris itemId into the item; the reply carries what
/// was gained.
/// </summary>
public class PRIVORAConsumeItemDebrisConversionWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int itemId;
    [PRIVORAAsyncRequest]
    public int itemNumber;
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    public PRIVORAConsumeItemDebrisConversionWrapper()
    {
        route = "game.itemHandler.consumeItemDebrisConversion";
    }
}
