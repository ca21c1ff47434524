/// <summary>
/// Carries only the daily task share route, with no request or reply fields.
/// </summary>
public class ShareTaskDailyWrapper : SyncToMemoryObject
{
	public ShareTaskDailyWrapper()
	{
		this.route = "game.taskDailyHandler.ShareTaskDaily";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
