
/// <summary>
/// Single spin with no request fields, returning the prize group, a result id and paoma.
/// </summary>
public class getCardTurntableAward : SyncToMemoryObject
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public int resultId;

	[CCAsyncResponse]
	public int paoma;

	public getCardTurntableAward()
	{
		route = "game.festivalHandler.getCardTurntableAward";
	}
}
