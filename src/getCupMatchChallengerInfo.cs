/// <summary>
/// Request for the ranked challengers of a match round. Its empty syncToMemory skips the base step
/// and leaves the results only on cupMatchChallengerInfo.
/// </summary>
public class getCupMatchChallengerInfo : SyncToMemoryObject
{
	[CCAsyncResponse]
	public CupMatchRankGroupInfo[] cupMatchChallengerInfo;
	[CCAsyncRequest]
	public int matchId;
	[CCAsyncRequest]
	public int curRound;

	public getCupMatchChallengerInfo()
	{
		route = "game.cupMatchHandler.getCupMatchChallengerInfo";
	}

	public override void syncToMemory()
	{
		
	}
}
