/// <summary>
/// Sends a forced quit from a tactician match with the detailed result, both goal counts, the other
/// club and area ids and cupMatch; the sync adds nothing locally.
/// </summary>
public class ExitTacticianWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public string detailedResult;
	[CCAsyncRequest]
	public int ourGoal = -99;
	[CCAsyncRequest]
	public int npcGoal = -99;
	[CCAsyncRequest]
	public int tacticianClubId = -99;
	[CCAsyncRequest]
	public int tacticianAreaId = -99;
	[CCAsyncRequest]
	public int cupMatch = -99;

	public ExitTacticianWrapper()
	{
		this.route = "game.tacticianHandler.forceQuitTactician";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
