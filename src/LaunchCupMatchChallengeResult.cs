/// <summary>
/// Request that reports a finished cup match challenge, sending discard, both goal counts, insert
/// id, result log and match id. A subclass sends the same fields to a supplement route.
/// </summary>
public class LaunchCupMatchChallengeResult : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int discard;
	[CCAsyncRequest]
	public int ourGoal;
	[CCAsyncRequest]
	public int enemyGoal;
	[CCAsyncRequest]
	public int insertId;
    /// <summary>
    /// our and their carry no CCAsyncRequest tag, unlike the fields around them. Both are created
    /// in the constructor, so they are non-null after construction.
    /// </summary>
    public MatchData our;
    public MatchData their;
	[CCAsyncRequest]
	public string ResultLog;
	[CCAsyncRequest]
	public int matchId;
	public LaunchCupMatchChallengeResult()
	{
		route = "game.cupMatchHandler.LaunchCupMatchChallengeResult";
        our = new MatchData();
        their = new MatchData();
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
public class SupplementLaunchCupMatchChallengeResult : LaunchCupMatchChallengeResult
{
    public SupplementLaunchCupMatchChallengeResult()
        : base()
    {
        // Replacing route after base() sends every inherited field to the supplement endpoint. The
        // two MatchData objects are created afresh here as well.
        route = "game.cupMatchHandler.supplementLaunchCupMatchChallengeResult";
        our = new MatchData();
        their = new MatchData();
    }
}
