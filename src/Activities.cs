/// <summary>
/// Holds an activity type, start and off strings, a pay string and a ruleMemo id.
/// </summary>
public class Activities:CCAsyncNetEntity
{
	[CCTableCol]
	public int actityType;

	[CCTableCol]
	public string activityStart;

	[CCTableCol]
	public string activityOff;

	[CCTableCol]
	public string pay;

	[CCTableCol]
	public int ruleMemo;
}
