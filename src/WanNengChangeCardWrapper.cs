/// <summary>
/// Exchanges number universal soul stones for soul stones of cardId.
/// </summary>
public class WanNengChangeCardWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;
    [CCAsyncRequest]
    public int number;

    public WanNengChangeCardWrapper()
    {
        this.route = "game.itemHandler.wanNengChangeCard";
    }
}
