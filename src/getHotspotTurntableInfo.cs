
/// <summary>
/// Fetches the hotspot turntables with the activity id, string start and end times and a luck
/// value.
/// </summary>
public class getHotspotTurntableInfo : SyncToMemoryObject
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

	public getHotspotTurntableInfo()
	{
		route = "game.festivalHandler.getHotspotTurntableInfo";
	}
}
