/// <summary>
/// Sends the attack and defence tactic types for one side of the tactician lineup, with the copy
/// flag and cupMatch; nothing is stored locally.
/// </summary>
public class setTacticianLineupNewTacticsAttackIdWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int homeOrGuest;
	[CCAsyncRequest]
	public TacticsAttackType attackId;
	[CCAsyncRequest]
	public TacticsDefenseType defendId;
	[CCAsyncRequest]
	public int isAlreadyCopyLineup;
	[CCAsyncRequest]
	public int cupMatch = -99;

	public setTacticianLineupNewTacticsAttackIdWrapper()
	{
		this.route = "game.tacticianHandler.setLineupNewTacticsId";
	}
}
