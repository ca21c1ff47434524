/*
 * Request for a past cup result's club detail, keyed by match and result ids and the other club's
 * NPC, club and area ids.
 */
using SimpleJson;

public class GetPreCupMatchResultClubDetail : SyncToMemoryObject
{
	[CCAsyncResponse]
	public CupMatchClubInfo preCupMatchClubDetail;
	[CCAsyncRequest]
	public int matchId;
	[CCAsyncRequest]
	public int resultId;
	[CCAsyncRequest]
	public int otherNpcId;
	[CCAsyncRequest]
	public int otherClubId;
	[CCAsyncRequest]
	public int otherClubAreaId;
	public GetPreCupMatchResultClubDetail()
	{
		route = "game.cupMatchHandler.getPreCupMatchResultClubDetail";
	}

	/// <summary>
	/// Does not call base.syncToMemory, so the response stays only in preCupMatchClubDetail for the
	/// caller to read.
	/// </summary>
	public override void syncToMemory()
	{

	}
}
