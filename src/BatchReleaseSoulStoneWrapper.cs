/// <summary>
/// Releases number[i] soul stones of each cardIds[i]; the reply carries what was gained.
/// </summary>
public class BatchReleaseSoulStoneWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int[] cardIds;
    [CCAsyncRequest]
    public int[] number;
    [CCAsyncResponse]
    public ItemGroup itemGroup;

    public BatchReleaseSoulStoneWrapper()
    {
        this.route = "game.itemHandler.batchReleaseSoulStone";
    }
}
