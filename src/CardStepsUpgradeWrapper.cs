/// <summary>
/// Raises the steps of cardId; the reply carries the changed cards and the items left.
/// </summary>
public class CardStepsUpgradeWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int cardId;

    public CardStepsUpgradeWrapper()
    {
        route = "game.cardHandler.cardStepsUpgrade";
    }
}
