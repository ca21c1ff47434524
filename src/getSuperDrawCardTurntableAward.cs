
/// <summary>
/// Single super draw turntable spin, returning the prize group, a result id and paoma.
/// </summary>
public class getSuperDrawCardTurntableAward : SyncToMemoryObject
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public int resultId;

	[CCAsyncResponse]
	public int paoma;

	public getSuperDrawCardTurntableAward()
	{
		route = "game.festivalHandler.getSuperDrawCardTurntableAward";
	}
}
