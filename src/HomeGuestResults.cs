/// <summary>
/// Response with two goal counts, a discard value and a result log string. Ints default to -99.
/// </summary>
public class HomeGuestResults : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int goal0 = -99;
	[CCAsyncResponse]
	public int goal1 = -99;
	[CCAsyncResponse]
	public int discard = -99;
	[CCAsyncResponse]
	public string ResultLog;
}
