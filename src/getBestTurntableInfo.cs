
/// <summary>
/// Fetches all turntables of the activity, together with the current round, the activity id and
/// string start and end times.
/// </summary>
public class getBestTurntableInfo : SyncToMemoryObject
{
	[CCAsyncResponse]
	public TurnTableInfo[] turnTableInfos;

	[CCAsyncResponse]
	public int curRound;

	[CCAsyncResponse]
	public int activityId;

	[CCAsyncResponse]
	public string startTime;

	[CCAsyncResponse]
	public string endTime;

	public getBestTurntableInfo()
	{
		route = "game.festivalHandler.getBestTurntableInfo";
	}
}
