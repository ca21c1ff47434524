/// <summary>
/// Buys one formation buff by formationBuffId for cupMatch; after sync, the returned buff list
/// replaces the player club's gameformationBuffs.
/// </summary>
public class BuyTacticianFormationBuffWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public FormationBuff[] formationBuffs;
	[CCAsyncRequest]
	public int formationBuffId;
	[CCAsyncRequest]
	public int cupMatch = -99;

	public BuyTacticianFormationBuffWrapper()
	{
		this.route = "game.tacticianHandler.buyFormationBuff";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
		// A null list leaves the buffs already stored unchanged.
		if (formationBuffs != null)
		{
			GM.current.playerClub.gameformationBuffs = formationBuffs;
		}
	}
}
