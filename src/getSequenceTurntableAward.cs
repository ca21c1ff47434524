
/// <summary>
/// Spins the sequence turntable chosen by turnTableIndex; the reply gives the prize group, a result
/// id and paoma.
/// </summary>
public class getSequenceTurntableAward : SyncToMemoryObject
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public int resultId;

	[CCAsyncRequest]
	public int turnTableIndex;

	[CCAsyncResponse]
	public int paoma;

	public getSequenceTurntableAward()
	{
		route = "game.festivalHandler.getSequenceTurntableAward";
	}
}
