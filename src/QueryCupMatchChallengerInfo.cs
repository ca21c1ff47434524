/*
 * Request for a challenger's cup match data, identified by area, club, NPC, home-or-away and match
 * id. It returns attributes, card totals, and home and guest lineups with their cards.
 */
using SimpleJson;

public class QueryCupMatchChallengerInfo : SyncToMemoryObject
{
	[CCAsyncResponse]
	public CommonAttribute commonAttribute;
	[CCAsyncResponse]
	public TotalCards[] tmpTotalCardList;
	[CCAsyncResponse]
	public RankLineUpData lineup;
	[CCAsyncResponse]
	public RankLineUpData lineupGuest;
	[CCAsyncResponse]
	public Card[] lineupGuestCards;
	[CCAsyncResponse]
	public Card[] lineupCards;
	[CCAsyncRequest]
	public int otherClubAreaID;
	[CCAsyncRequest]
	public int otherClubID;
	[CCAsyncRequest]
	public int npc;
	[CCAsyncRequest]
	public int homeoraway;
	[CCAsyncRequest]
	public int matchId;
	public QueryCupMatchChallengerInfo()
	{
		route = "game.cupMatchHandler.queryCupMatchChallengerInfo";
	}

	/// <summary>
	/// Skips base.syncToMemory, so nothing is copied into shared state; the caller reads the
	/// response fields off this object.
	/// </summary>
	public override void syncToMemory()
	{

	}
}
