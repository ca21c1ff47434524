/// <summary>
/// Tells the server the new cards were seen, and clears their new flag.
/// </summary>
public class CardSaveNewToOldWrapper : SyncToMemoryObject
{
    public CardSaveNewToOldWrapper()
    {
        route = "game.cardHandler.saveNewToOld";
    }

    public override void syncToMemory()
    {
        foreach (Card card in GM.current.playerClub.cards)
        {
            card.isNew = 0;
        }
    }
}
