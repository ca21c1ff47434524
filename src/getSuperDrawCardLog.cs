
/// <summary>
/// Fetches the draw log as an array of SuperDrawCardLogInfo entries.
/// </summary>
public class getSuperDrawCardLog : SyncToMemoryObject
{
	[CCAsyncResponse]
	public SuperDrawCardLogInfo[] logList;

	public getSuperDrawCardLog()
	{
		route = "game.festivalHandler.getSuperDrawCardLog";
	}
}
