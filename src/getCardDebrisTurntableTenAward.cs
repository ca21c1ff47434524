
/// <summary>
/// Ten-spin request of the given type; resultId and paoma come back as arrays, alongside a single
/// itemGroup.
/// </summary>
public class getCardDebrisTurntableTenAward : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int type;

	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public int[] resultId;

	[CCAsyncResponse]
	public int[] paoma;

	public getCardDebrisTurntableTenAward()
	{
		route = "game.festivalHandler.getCardDebrisTurntableTenAward";
	}
}
