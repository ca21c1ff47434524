
/// <summary>
/// Single hotspot turntable spin, returning the prize group, a result id and paoma.
/// </summary>
public class getHotspotTurntableAward : SyncToMemoryObject
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public int resultId;

	[CCAsyncResponse]
	public int paoma;

	public getHotspotTurntableAward()
	{
		route = "game.festivalHandler.getHotspotTurntableAward";
	}
}
