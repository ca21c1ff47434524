
/// <summary>
/// Asks for the fixed turntable activity's time window by activityId; the times come back as
/// strings, and syncToMemory only calls the base class.
/// </summary>
public class getFixedTurntableActivityInfoWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public string startTime;

	[CCAsyncResponse]
	public string endTime;

	[CCAsyncRequest]
	public int activityId;

	public getFixedTurntableActivityInfoWrapper()
	{
		route = "game.festivalHandler.fixedTurnTableActivityInfo";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
