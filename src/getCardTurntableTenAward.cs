
/// <summary>
/// Ten-spin request without parameters; result ids and paoma values come back as arrays with one
/// itemGroup.
/// </summary>
public class getCardTurntableTenAward : SyncToMemoryObject
{
	[CCAsyncResponse]
	public ItemGroup itemGroup;

	[CCAsyncResponse]
	public int[] resultId;

	[CCAsyncResponse]
	public int[] paoma;

	public getCardTurntableTenAward()
	{
		route = "game.festivalHandler.getCardTurntableTenAward";
	}
}
