/// <summary>
/// Holds one memo field, marked CCTableCol, on a CCAsyncNetEntity base.
/// </summary>
public class GamePact:CCAsyncNetEntity
{
	[CCTableCol]
	public string memo;
}
