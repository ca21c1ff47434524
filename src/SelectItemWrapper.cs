/// <summary>
/// Opens the optional box boxId taking the entry at index; the reply carries what was gained.
/// </summary>
public class SelectItemWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int index;
    [CCAsyncRequest]
    public int boxId;
    [CCAsyncResponse]
    public ItemGroup itemGroup;

    public SelectItemWrapper()
    {
        this.route = "game.itemHandler.selectItem";
    }
}
