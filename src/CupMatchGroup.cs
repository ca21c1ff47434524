/// <summary>
/// Response entry for a club in a cup match group. Ints default to -99, except state, which
/// defaults to 0.
/// </summary>
public class CupMatchGroup : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int clubId = -99;
	[CCAsyncResponse]
	public int npc = -99;
	[CCAsyncResponse]
	public string name;
	[CCAsyncResponse]
	public int clubAreaId = -99;
	[CCAsyncResponse]
	public string clubAreaName;
	[CCAsyncResponse]
	public int borderId = -99;
	[CCAsyncResponse]
	public int badgeId = -99;
	[CCAsyncResponse]
	public int state;
}
