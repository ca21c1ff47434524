/// <summary>
/// Asks for a tactician club by clubId, areaId and cupMatch and receives its info, home and guest
/// lineups, cards and total card list. The sync only runs the base step, so callers read the reply
/// straight from these fields.
/// </summary>
public class GetTacticianClubInfoWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public TacticianMyTeam tacticianLineup;
	[CCAsyncResponse]
	public TacticianMyTeam tacticianLineupGuest;
	[CCAsyncResponse]
	public TacticianClubInfo tacticianClub;
	[CCAsyncResponse]
	public Card[] tacticianCards;
	[CCAsyncResponse]
	public TotalCards[] tacticianTotalCardList;
	[CCAsyncRequest]
	public int clubId = -99;
	[CCAsyncRequest]
	public int areaId = -99;
	[CCAsyncRequest]
	public int cupMatch = -99;

	public GetTacticianClubInfoWrapper()
	{
		this.route = "game.tacticianHandler.getTacticianClubInfo";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
