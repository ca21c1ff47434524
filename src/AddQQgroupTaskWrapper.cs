/// <summary>
/// Carries a fixed route and adds nothing of its own to the base memory sync.
/// </summary>
public class AddQQgroupTaskWrapper : SyncToMemoryObject
{
	public AddQQgroupTaskWrapper()
	{
		this.route = "game.taskMainHandler.addQQgroupTask";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
