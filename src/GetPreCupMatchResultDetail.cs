/// <summary>
/// Request for the detail text of a past cup match result, keyed by match and result id. Syncing
/// adds nothing beyond the base behaviour.
/// </summary>
public class GetPreCupMatchResultDetail : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int matchId;
	[CCAsyncRequest]
	public int resultId;
	[CCAsyncResponse]
	public string preCupMatchDetail;
	public GetPreCupMatchResultDetail()
	{
		route = "game.cupMatchHandler.getPreCupMatchResultDetail";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
