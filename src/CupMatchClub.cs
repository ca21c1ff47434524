/// <summary>
/// Response entity for one club in a cup match. Most ints default to -99, so a field the response
/// left out can be told apart from a real 0. The strings and moneyRequires stay null instead.
/// </summary>
public class CupMatchClub : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int id = -99;
	[CCAsyncResponse]
	public int clubId = -99;
	[CCAsyncResponse]
	public int npc = -99;
	[CCAsyncResponse]
	public string name;
	[CCAsyncResponse]
	public int badgeId = -99;
	[CCAsyncResponse]
	public int borderId = -99;
	[CCAsyncResponse]
	public int strength = -99;
	[CCAsyncResponse]
	public int clothId = -99;
	[CCAsyncResponse]
	public int coachId = -99;
	[CCAsyncResponse]
	public int clubAreaId = -99;
	[CCAsyncResponse]
	public string clubAreaName;
	[CCAsyncResponse]
	public int locking = -99;
	[CCAsyncResponse]
	public ItemGroup moneyRequires;
}
