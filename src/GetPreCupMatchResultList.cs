/*
 * Request for the past results of one cup match, returned as CupMatchLog entries. Syncing runs
 * only the base behaviour.
 */
using SimpleJson;

public class GetPreCupMatchResultList : SyncToMemoryObject
{
	[CCAsyncResponse]
	public CupMatchLog[] preCupMatchResultList;
	[CCAsyncRequest]
	public int matchId;
	public GetPreCupMatchResultList()
	{
		route = "game.cupMatchHandler.getPreCupMatchResultList";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
