
/// <summary>
/// Ten-spin fixed turntable request; result ids and paoma values come back as arrays with one
/// itemGroup.
/// </summary>
public class getFixedTurntableTenAward : SyncToMemoryObject
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public int[] resultId;

	[CCAsyncResponse]
	public int[] paoma;

	public getFixedTurntableTenAward()
	{
		route = "game.festivalHandler.getFixedTurntableTenAward";
	}
}
