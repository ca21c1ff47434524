/// <summary>
/// Response row for a club in a group ranking. It carries win count, strength, badge and area, plus
/// a nested HomeGuestResults. Ints default to -99 to mark fields the response left out.
/// </summary>
public class CupMatchRankGroupInfo : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int clubId = -99;
	[CCAsyncResponse]
	public int npc = -99;
	[CCAsyncResponse]
	public string name;
	[CCAsyncResponse]
	public int win = -99;
	[CCAsyncResponse]
	public int badgeId = -99;
	[CCAsyncResponse]
	public int borderId = -99;
	[CCAsyncResponse]
	public int strength = -99;
	[CCAsyncResponse]
	public int clubAreaId = -99;
	[CCAsyncResponse]
	public string clubAreaName;
	[CCAsyncResponse]
	public HomeGuestResults homeGuestResults;
}
