/// <summary>
/// Fetches the formation buffs and formation costs for cupMatch and copies each non-null array into
/// the player club.
/// </summary>
public class GetTacticianFormationBuffsWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public FormationBuff[] formationBuffs;
	[CCAsyncResponse]
	public FormationCost[] formationArray;
	[CCAsyncRequest]
	public int cupMatch = -99;

	public GetTacticianFormationBuffsWrapper()
	{
		this.route = "game.tacticianHandler.getFormationBuffs";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
		// Each array is checked on its own, so a reply holding only one of them updates that one
		// and leaves the other stored value as it was.
		if (formationBuffs != null)
		{
			GM.current.playerClub.gameformationBuffs = formationBuffs;
		}

		if (formationArray != null)
		{
			GM.current.playerClub.gameformationArray = formationArray;
		}
	}
}
