/// <summary>
/// Sends the end of a tactician match: detailed result, both goal counts, the other club and area
/// ids, the useJoyBtnWin value and cupMatch. The reply carries total and changed grade and
/// tactician currency, which stay on the wrapper.
/// </summary>
public class TacticianSettlementWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public string detailedResult;
	
	/// <summary>
	/// our and their carry no request or reply mark; the constructor creates both so callers can
	/// fill them straight away.
	/// </summary>
	public MatchData our;
	public MatchData their;
	[CCAsyncRequest]
	public int ourGoal = -99;
	[CCAsyncRequest]
	public int npcGoal = -99;
	[CCAsyncRequest]
	public int tacticianClubId = -99;
	[CCAsyncRequest]
	public int useJoyBtnWin = -99;
	[CCAsyncRequest]
	public int tacticianAreaId = -99;
	[CCAsyncResponse]
	public int totalGrade = -99;
	[CCAsyncResponse]
	public int changeGrade = -99;
	[CCAsyncResponse]
	public int totalTacticianCurrency = -99;
	[CCAsyncResponse]
	public int changeTacticianCurrency = -99;
	[CCAsyncRequest]
	public int cupMatch = -99;

	public TacticianSettlementWrapper()
	{
		this.route = "game.tacticianHandler.tacticianSettlement";
		our = new MatchData();
		their = new MatchData();
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
