
/// <summary>
/// Single fixed turntable spin, returning the prize group, a result id and paoma.
/// </summary>
public class getFixedTurntableAward : SyncToMemoryObject
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public int resultId;

	[CCAsyncResponse]
	public int paoma;

	public getFixedTurntableAward()
	{
		route = "game.festivalHandler.getFixedTurntableAward";
	}
}
