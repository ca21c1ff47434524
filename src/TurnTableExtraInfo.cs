
/// <summary>
/// Extra turntable data: a score level, the score as a string, and a float multiplier.
/// </summary>
public class TurnTableExtraInfo : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int scoreLevel;

	[CCAsyncResponse]
	public string score;

	[CCAsyncResponse]
	public float scoreMultiple;
}
