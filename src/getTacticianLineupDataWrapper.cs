/// <summary>
/// Fetches the player's own tactician lineup data for cupMatch: home and guest lineups, copy flag,
/// cards, total card list, card prices and formation buffs. Only the home lineup and the cards are
/// copied to the player club on sync.
/// </summary>
public class getTacticianLineupDataWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public TacticianMyTeam tacticianLineup;
	[CCAsyncResponse]
	public TacticianMyTeam tacticianLineupGuest;
	[CCAsyncResponse]
	public int isAlreadyCopyLineup;
	[CCAsyncResponse]
	public Card[] tacticianCards;
	[CCAsyncResponse]
	public TotalCards[] tacticianTotalCardList;
	[CCAsyncResponse]
	public TacticianSellCards[] tacticianCardPrices;
	[CCAsyncResponse]
	public FormationBuff[] formationBuffs;
	[CCAsyncRequest]
	public int cupMatch = -99;

	public getTacticianLineupDataWrapper()
	{
		this.route = "game.tacticianHandler.getTacticianLineupData";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
		// The guest lineup, prices and buffs stay on the wrapper, and each copy is skipped when
		// its field is null.
		if (tacticianLineup != null)
		{
			GM.current.playerClub.tacticianMyLineup = tacticianLineup;
		}

		if (tacticianCards != null)
		{
			GM.current.playerClub.tacticianMyCards = tacticianCards;
		}
	}
}
