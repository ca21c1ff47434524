
/// <summary>
/// One spin of the given type, returning the prize group, a result id and a paoma value.
/// </summary>
public class getCardDebrisTurntableAward : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int type;

	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public int resultId;

	[CCAsyncResponse]
	public int paoma;

	public getCardDebrisTurntableAward()
	{
		route = "game.festivalHandler.getCardDebrisTurntableAward";
	}
}
