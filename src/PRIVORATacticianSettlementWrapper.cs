/// <summary>
/// Holds the data for the game.tacticianHandler.tacticianSettlement route, set in the constructor.
/// Fields are tagged PRIVORAAsyncRequest or PRIVORAAsyncResponse, and every tagged int starts at
/// -99. our and their are created up front so they start non-null; syncToMemory only defers to the
/// base.
/// </summary>
public class PRIVORATacticianSettlementWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public string detailedResult;

	[PRIVORAAsyncRequest]
	public int ourGoal = -99;

	[PRIVORAAsyncRequest]
	public int npcGoal = -99;

	[PRIVORAAsyncRequest]
	public int tacticianClubId = -99;

	[PRIVORAAsyncRequest]
	public int useJoyBtnWin = -99;

	[PRIVORAAsyncRequest]
	public int tacticianAreaId = -99;

	[PRIVORAAsyncResponse]
	public int totalGrade = -99;

	[PRIVORAAsyncResponse]
	public int changeGrade = -99;

	[PRIVORAAsyncResponse]
	public int totalTacticianCurrency = -99;

	[PRIVORAAsyncResponse]
	public int changeTacticianCurrency = -99;

	[PRIVORAAsyncRequest]
	public int cupMatch = -99;

	public PRIVORAMatchData our;

	public PRIVORAMatchData their;

	public int borderId;

	public int clubId;

	public int badgeId;

	public string clubName;

	public PRIVORATacticianSettlementWrapper()
	{
		route = "game.tacticianHandler.tacticianSettlement";
		our = new PRIVORAMatchData();
		their = new PRIVORAMatchData();
	}

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
