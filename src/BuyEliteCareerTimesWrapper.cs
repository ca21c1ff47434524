/// <summary>
/// Buys more challenges of the elite career stage eliteCareerId.
/// </summary>
public class BuyEliteCareerTimesWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int eliteCareerId;
    [CCAsyncResponse]
    public int eliteChallengeTimes = -99;
    [CCAsyncResponse]
    public int eliteBuyTimes = -99;

    public BuyEliteCareerTimesWrapper()
    {
        route = "game.matchHandler.buyEliteCareerTimes";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        GM.current.playerClub.invokeEventListeners();
    }
}
