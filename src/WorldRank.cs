
/// <summary>
/// Ranking row holding an id and a name, with score and type stored as strings.
/// </summary>
public class WorldRank : CCAsyncNetEntity
{
	[CCTableCol]
	public int id;

	[CCTableCol]
	public string name;

	[CCTableCol]
	public string score;

	[CCTableCol]
	public string type;
}
