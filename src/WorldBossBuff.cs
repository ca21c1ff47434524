
/// <summary>
/// Net entity whose fields carry table column attributes: an id, goal counts, a multiplier and a
/// border id.
/// </summary>
public class WorldBossBuff : CCAsyncNetEntity
{
	[CCTableCol]
	public int id;

	[CCTableCol]
	public int goalNumber;

	[CCTableCol]
	public int allBuffNumber;

	[CCTableCol]
	public int goalMultiple;

	[CCTableCol]
	public int borderId;
}
