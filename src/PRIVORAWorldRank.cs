/// <summary>
/// Network entity row holding an int id plus string name, score and type.
/// </summary>
public class PRIVORAWorldRank : PRIVORAAsyncNetEntity
{
	[PRIVORATableCol]
	public int id;
	[PRIVORATableCol]
	public string name;
	[PRIVORATableCol]
	public string score;
	[PRIVORATableCol]
	public string type;
}
