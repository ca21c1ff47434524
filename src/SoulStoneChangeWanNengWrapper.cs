/// <summary>
/// Exchanges number soul stones of cardId for universal soul stones.
/// </summary>
public class SoulStoneChangeWanNengWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public int number;

    public SoulStoneChangeWanNengWrapper()
    {
        route = "game.itemHandler.soulStoneChangeWanNeng";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        GM.current.playerClub.invokeEventListeners();
    }
}
