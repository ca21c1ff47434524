/// <summary>
/// Request reporting a preliminary cup match result with both goal counts, insert id, match id and
/// a resultDetail string. It has no discard or log field, and a subclass sends it to a supplement
/// route.
/// </summary>
public class LaunchPreCupMatchChallengeResult : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int ourGoal;
	[CCAsyncRequest]
	public int enemyGoal;
	[CCAsyncRequest]
	public int insertId;
    /// <summary>
    /// Untagged, unlike the request fields, and set in the constructor so they start non-null.
    /// </summary>
    public MatchData our;
    public MatchData their;
	[CCAsyncRequest]
	public int matchId;
	[CCAsyncRequest]
	public string resultDetail;
	public LaunchPreCupMatchChallengeResult()
	{
		route = "game.cupMatchHandler.LaunchPreCupMatchChallengeResult";
        our = new MatchData();
        their = new MatchData();
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
public class SupplementLaunchPreCupMatchChallengeResult : LaunchPreCupMatchChallengeResult
{
    public SupplementLaunchPreCupMatchChallengeResult():base()
    {
        // Overriding route after base() sends the same request fields to the supplement endpoint.
        route = "game.cupMatchHandler.supplementLaunchPreCupMatchChallengeResult";
        our = new MatchData();
        their = new MatchData();
    }
}
