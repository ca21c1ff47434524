
/// <summary>
/// Chat record about a turntable award that serves as both request and response, so every field
/// travels both ways; isWorld is sent as an int.
/// </summary>
public class TurntableAwardInfo : CCAsyncNetEntity
{
	[CCAsyncRequest]
	[CCAsyncResponse]
	public string name;

	[CCAsyncRequest]
	[CCAsyncResponse]
	public int clubId;

	[CCAsyncRequest]
	[CCAsyncResponse]
	public int clubAreaId;

	[CCAsyncRequest]
	[CCAsyncResponse]
	public TrintableType type;

	[CCAsyncRequest]
	[CCAsyncResponse]
	public string chatInfo;

	[CCAsyncRequest]
	[CCAsyncResponse]
	public int isWorld;

	[CCAsyncRequest]
	[CCAsyncResponse]
	public int activityId;

	[CCAsyncRequest]
	[CCAsyncResponse]
	public ItemGroup itemGroup;
}
