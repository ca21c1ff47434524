/// <summary>
/// Sends rewardId on the seven-day daily reward route; the field is marked for both request and
/// reply, so the reply may overwrite it.
/// </summary>
public class GetTaskDaily7DayAwardWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
    [CCAsyncRequest]
    public int rewardId;

    public GetTaskDaily7DayAwardWrapper()
	{
		this.route = "game.taskDailyHandler.getTaskDailySevenDayReward";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
