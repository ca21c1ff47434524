/// <summary>
/// Reads what the box boxId may hold.
/// </summary>
public class GetBoxInfoWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int boxId;
    [CCAsyncResponse]
    public ItemGroup itemGroup;

    public GetBoxInfoWrapper()
    {
        this.route = "game.itemHandler.getBoxInfo";
    }
}
