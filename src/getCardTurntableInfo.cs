
/// <summary>
/// Fetches the card turntables and their time window, along with the refresh currency, a positions
/// array and a discount value.
/// </summary>
public class getCardTurntableInfo : SyncToMemoryObject
{
	[CCAsyncResponse]
	public TurnTableInfo[] turnTableInfos;

	[CCAsyncResponse]
	public int activityId;

	[CCAsyncResponse]
	public string startTime;

	[CCAsyncResponse]
	public string endTime;

	[CCAsyncResponse]
	public int refreshCurrency;

	[CCAsyncResponse]
	public int[] positions;

	[CCAsyncResponse]
	public int discount;

	public getCardTurntableInfo()
	{
		route = "game.festivalHandler.getCardTurntableInfo";
	}
}
