/// <summary>
/// Raises the star of cardId.
/// </summary>
public class CardStarUpgradeWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;

    public CardStarUpgradeWrapper()
    {
        this.route = "game.cardHandler.cardStarUpgrade";
    }
}
