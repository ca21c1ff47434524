
/// <summary>
/// One entry of the super draw club ranking. The score arrives as a string, and the numeric fields
/// start at -99 and clubName empty until a response sets them.
/// </summary>
public class SuperDrawCarInfo : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public string score;

	[CCAsyncResponse]
	public ItemGroup reward;

	[CCAsyncResponse]
	public int clubId = -99;

	[CCAsyncResponse]
	public int rank = -99;

	[CCAsyncResponse]
	public string clubName = string.Empty;

	[CCAsyncResponse]
	public int badgeId = -99;

	[CCAsyncResponse]
	public int borderId = -99;

	[CCAsyncResponse]
	public int areaId = -99;
}
