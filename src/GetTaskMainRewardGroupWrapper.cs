/// <summary>
/// Sends a main taskId on the reward group route; the same field is marked to take the reply's
/// value too.
/// </summary>
public class GetTaskMainRewardGroupWrapper : SyncToMemoryObject
{
	[CCAsyncResponse]
    [CCAsyncRequest]
    public int taskId;

    public GetTaskMainRewardGroupWrapper()
	{
		this.route = "game.taskMainHandler.getTaskMainRewardGroup";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
