/// <summary>
/// Reports a finished friend challenge with both teams' statistics.
/// </summary>
public class FriendChallengeSettlementWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string challengeId;
    [CCAsyncRequest]
    public int ourGoal;
    [CCAsyncRequest]
    public int npcGoal;
    [CCAsyncRequest]
    public int useJoyBtnWin;
    [CCAsyncRequest]
    public float[] ourValues;
    [CCAsyncRequest]
    public float[] opponentValues;

    /// <summary>
    /// Not sent; created here so callers can fill them without a null check.
    /// </summary>
    public MatchData our;
    public MatchData their;

    public FriendChallengeSettlementWrapper()
    {
        this.route = "game.friendHandler.finishMatch";
        our = new MatchData();
        their = new MatchData();
    }

}
