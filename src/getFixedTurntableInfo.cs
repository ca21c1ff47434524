
/// <summary>
/// Fetches the fixed turntables with the activity id, a string time window and a luck value.
/// </summary>
public class getFixedTurntableInfo : SyncToMemoryObject
{
	[CCAsyncResponse]
	public TurnTableInfo[] turnTableInfos;

	[CCAsyncResponse]
	public int activityId;

	[CCAsyncResponse]
	public string startTime;

	[CCAsyncResponse]
	public string endTime;

	[CCAsyncResponse]
	public int luck;

	public getFixedTurntableInfo()
	{
		route = "game.festivalHandler.getFixedTurntableInfo";
	}
}
