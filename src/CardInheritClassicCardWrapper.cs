/// <summary>
/// Sends oldCardId, classicCardId and inheritType on the cardInheritClassicCard route and takes an
/// itemGroup back; syncToMemory and baseSyncToMemory both only run the base sync.
/// </summary>
public class CardInheritClassicCardWrapper : SyncToMemoryObject
{

    [CCAsyncResponse]
    public ItemGroup itemGroup;
    [CCAsyncRequest]
    public int oldCardId = -99;
    [CCAsyncRequest]
    public int classicCardId = -99;
    [CCAsyncRequest]
    public int inheritType = -99;

    public CardInheritClassicCardWrapper() :
        base()
    {
        this.route = "game.cardHandler.cardInheritClassicCard";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
    public void baseSyncToMemory()
    {
        base.syncToMemory();
    }
}
