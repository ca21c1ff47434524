/// <summary>
/// Holds a challenge count, a smallId and a star value, all marked CCAsyncResponse.
/// </summary>
public class AsyncActivityMatchBigData:CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int challengeNumber;

	[CCAsyncResponse]
	public int smallId;

	[CCAsyncResponse]
	public int star;
}
