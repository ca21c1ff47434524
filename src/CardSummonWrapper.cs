/// <summary>
/// Summons the card of the soul stone soulStoneId.
/// </summary>
public class CardSummonWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int soulStoneId;

    public CardSummonWrapper()
    {
        this.route = "game.cardHandler.cardSummon";
    }
}
