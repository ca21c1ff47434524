
/// <summary>
/// Fetches the sequence turntables with the current round, the activity id and string start and end
/// times.
/// </summary>
public class getSequenceTurntableInfo : SyncToMemoryObject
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

	public getSequenceTurntableInfo()
	{
		route = "game.festivalHandler.getSequenceTurntableInfo";
	}
}
