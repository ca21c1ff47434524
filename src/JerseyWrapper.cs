/// <summary>
/// Uses number of the consumable itemId of goodsType (a jersey or a package); the reply carries the
/// jersey gained or the package's contents.
/// </summary>
public class JerseyWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int cloth;
    [CCAsyncResponse]
    public ItemGroup itemGroupStr;
    [CCAsyncRequest]
    public int itemId;
    [CCAsyncRequest]
    public int goodsType;
    [CCAsyncRequest]
    public int number;

    public JerseyWrapper()
    {
        route = "game.itemHandler.usingConsumeItem";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        GM.current.playerClub.invokeEventListeners();
    }
}
