/// <summary>
/// Sweeps a career or elite career stage sweepCount times; the reply carries the rewards and the
/// elite challenges left.
/// </summary>
public class SweepMatchWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ItemGroup sweepGroupArr;
    [CCAsyncResponse]
    public int eliteChallengeTimes;
    [CCAsyncRequest]
    public MatchType matchType;
    [CCAsyncRequest]
    public int matchSmallId;
    [CCAsyncRequest]
    public int sweepCount;

    public SweepMatchWrapper()
    {
        route = "game.matchHandler.sweepMatch";
    }
}
