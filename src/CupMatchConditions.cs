/// <summary>
/// Response pair of canChallenge and reason integers, both reading 0 when absent.
/// </summary>
public class CupMatchConditions : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int canChallenge;
	[CCAsyncResponse]
	public int reason;
}
