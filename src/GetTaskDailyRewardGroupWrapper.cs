/// <summary>
/// Sends a daily taskId on the reward group route; the same field is marked to take the reply's
/// value too.
/// </summary>
public class GetTaskDailyRewardGroupWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
    [CCAsyncRequest]
    public int taskId;

    public GetTaskDailyRewardGroupWrapper()
	{
		this.route = "game.taskDailyHandler.getTaskDailyRewardGroup";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
