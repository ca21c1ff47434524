/// <summary>
/// Turns itemNumber pieces of the consumable debris itemId into the item; the reply carries what
/// was gained.
/// </summary>
public class ConsumeItemDebrisConversionWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int itemId;
    [CCAsyncRequest]
    public int itemNumber;
    [CCAsyncResponse]
    public ItemGroup itemGroup;

    public ConsumeItemDebrisConversionWrapper()
    {
        this.route = "game.itemHandler.consumeItemDebrisConversion";
    }
}
