/// <summary>
/// Releases number[i] fetter cards of each cardIds[i]; the reply carries what was gained.
/// </summary>
public class BatchReleaseFetterWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int[] cardIds;
    [CCAsyncRequest]
    public int[] number;
    [CCAsyncResponse]
    public ItemGroup itemGroup;

    public BatchReleaseFetterWrapper()
    {
        this.route = "game.itemHandler.batchReleaseFetter";
    }
}
