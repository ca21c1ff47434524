
/// <summary>
/// Asks for one activity's time window by activityId; the start and end times come back as strings,
/// and syncToMemory only calls the base class.
/// </summary>
public class getBestTurntableActivityInfoWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public string startTime;

	[CCAsyncResponse]
	public string endTime;

	[CCAsyncRequest]
	public int activityId;

	public getBestTurntableActivityInfoWrapper()
	{
		route = "game.festivalHandler.bestTurnTableActivityInfo";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
