/// <summary>
/// Response row holding a name, min and max kept as strings, and qualified, which is -99 when
/// absent.
/// </summary>
public class CupMatchConditionsInfo : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public string name;
	[CCAsyncResponse]
	public string min;
	[CCAsyncResponse]
	public string max;
	[CCAsyncResponse]
	public int qualified = -99;
}
