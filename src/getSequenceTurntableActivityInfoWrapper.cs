
/// <summary>
/// Asks for the sequence turntable activity's time window by activityId; the times come back as
/// strings, and syncToMemory only calls the base class.
/// </summary>
public class getSequenceTurntableActivityInfoWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
	public string startTime;

	[CCAsyncResponse]
	public string endTime;

	[CCAsyncRequest]
	public int activityId;

	public getSequenceTurntableActivityInfoWrapper()
	{
		route = "game.festivalHandler.sequenceTurnTableActivityInfo";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
