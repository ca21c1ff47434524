
/// <summary>
/// Refreshes the turntables of the given type and returns the new list; syncToMemory only calls the
/// base class.
/// </summary>
public class refreshCardDebrisTurntableInfo : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int type;

	[CCAsyncResponse]
	public TurnTableInfo[] turnTableInfos;

	public refreshCardDebrisTurntableInfo()
	{
		route = "game.festivalHandler.refreshCardDebrisTurntableInfo";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
