/// <summary>
/// Sends a lineup for the tactician match with tatolAbility, home or guest side, copy flag, skill
/// cards, odds and cupMatch; there is no sync override.
/// </summary>
public class setTacticianLineupDataWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public Lineup tacticianLineup;
	[CCAsyncRequest]
	public int tatolAbility;
	[CCAsyncRequest]
	public int homeOrGuest;
	[CCAsyncRequest]
	public int isAlreadyCopyLineup;
	[CCAsyncRequest]
	public int[] skillCards;
	[CCAsyncRequest]
	public int[] odds;
	[CCAsyncRequest]
	public int cupMatch = -99;

	public setTacticianLineupDataWrapper()
	{
		this.route = "game.tacticianHandler.setTacticianLineupData";
	}
}
