/// <summary>
/// Raises the star of cardId with soul stones.
/// </summary>
public class CardStarShootUpWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;

    public CardStarShootUpWrapper()
    {
        this.route = "game.cardHandler.cardStarShootUp";
    }
}
