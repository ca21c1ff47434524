
/// <summary>
/// Ten-spin hotspot request; result ids and paoma values come back as arrays with one itemGroup.
/// </summary>
public class getHotspotTurntableTenAward : SyncToMemoryObject
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public int[] resultId;

	[CCAsyncResponse]
	public int[] paoma;

	public getHotspotTurntableTenAward()
	{
		route = "game.festivalHandler.getHotspotTurntableTenAward";
	}
}
