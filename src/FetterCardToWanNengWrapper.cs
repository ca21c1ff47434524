/// <summary>
/// Exchanges number fetter cards of cardId for universal ones.
/// </summary>
public class FetterCardToWanNengWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public int number;

    public FetterCardToWanNengWrapper()
    {
        route = "game.itemHandler.fetterCardToWanNeng";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        GM.current.playerClub.invokeEventListeners();
    }
}
