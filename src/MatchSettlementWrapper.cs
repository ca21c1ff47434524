/// <summary>
/// Reports a finished single-player match (career, elite career, speed, young cup, PVP, told apart
/// by matchType) and receives the stars and rewards.
/// </summary>
public class MatchSettlementWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int ourGoal;
    [CCAsyncRequest]
    public int npcGoal;
    [CCAsyncRequest]
    public int careerSmallId;
    [CCAsyncRequest]
    public int matchType;
    [CCAsyncRequest]
    public int useJoyBtnWin;
    [CCAsyncResponse]
    public int matchStar;

    /// <summary>
    /// Not sent; created here so callers can fill them without a null check.
    /// </summary>
    public MatchData our;
    public MatchData their;

    public MatchSettlementWrapper()
    {
        route = "game.matchHandler.settlementMatch";
        our = new MatchData();
        their = new MatchData();
    }
}
