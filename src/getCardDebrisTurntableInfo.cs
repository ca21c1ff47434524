
/// <summary>
/// Fetches the turntables, the activity id and a string time window; syncToMemory adds nothing to
/// the base class.
/// </summary>
public class getCardDebrisTurntableInfo : SyncToMemoryObject
{
	[CCAsyncResponse]
	public TurnTableInfo[] turnTableInfos;

	[CCAsyncResponse]
	public int activityId;

	[CCAsyncResponse]
	public string startTime;

	[CCAsyncResponse]
	public string endTime;

	public getCardDebrisTurntableInfo()
	{
		route = "game.festivalHandler.getCardDebrisTurntableInfo";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
