
/// <summary>
/// One log entry: the items received and the added score, as a string.
/// </summary>
public class SuperDrawCardLogInfo : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public string addScore;
}
