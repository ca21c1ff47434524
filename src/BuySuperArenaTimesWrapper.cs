/// <summary>
/// Buys one more ladder tournament attempt; the reply carries the attempts bought so far.
/// </summary>
public class BuySuperArenaTimesWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int buyBattleTime;

    public BuySuperArenaTimesWrapper()
    {
        route = "game.superArenaHandler.buySuperArenaTimes";
    }
}
