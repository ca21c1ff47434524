/// <summary>
/// Reports the result of a match round and receives the grade and match currency totals and
/// changes, the win or loss streak with its bonus, the interest, and the lineup items.
/// </summary>
public class PRIVORASettlementMatchWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public PRIVORAGameMatchType matchType;

	[PRIVORAAsyncRequest]
	public int round;

	[PRIVORAAsyncRequest]
	public int ourGoal = -99;

	[PRIVORAAsyncRequest]
	public int npcGoal = -99;

	[PRIVORAAsyncRequest]
	public int opponentClubId = -99;

	[PRIVORAAsyncResponse]
	public int totalGrade = -99;

	[PRIVORAAsyncResponse]
	public int changeGrade = -99;

	[PRIVORAAsyncResponse]
	public int totalMatchCurrency = -99;

	[PRIVORAAsyncResponse]
	public int changeMatchCurrency = -99;

	[PRIVORAAsyncResponse]
	public int continueWin = -99;

	[PRIVORAAsyncResponse]
	public int continueLost = -99;

	[PRIVORAAsyncResponse]
	public int continueWinMatchMoney = -99;

	[PRIVORAAsyncResponse]
	public int continueLostMatchMoney = -99;

	[PRIVORAAsyncResponse]
	public int interestMatchMoney = -99;

	[PRIVORAAsyncResponse]
	public int myBorderId = -99;

	public PRIVORAMatchData our;

	public PRIVORAMatchData their;

	/// <summary>
	/// our and their start as empty match data, so they are never null after construction.
	/// </summary>
	public PRIVORASettlementMatchWrapper()
	{
		route = "game.matchHandler.settlementMatch";
		our = new PRIVORAMatchData();
		their = new PRIVORAMatchData();
	}
}
