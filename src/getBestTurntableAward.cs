
/// <summary>
/// Spins the turntable chosen by turnTableIndex; the reply gives the prize group, a result id and
/// paoma.
/// </summary>
public class getBestTurntableAward : SyncToMemoryObject
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public int resultId;

	[CCAsyncRequest]
	public int turnTableIndex;

	[CCAsyncResponse]
	public int paoma;

	public getBestTurntableAward()
	{
		route = "game.festivalHandler.getBestTurntableAward";
	}
}
