/*
 * Fetches the super draw turntables with the refresh currency, positions, discount, free counts,
 * state, draw numbers, the end time and the server's current time.
 */
using System;

public class getSuperDrawCardTurntableInfo : SyncToMemoryObject
{
	[CCAsyncResponse]
	public TurnTableInfo[] turnTableInfos;

	[CCAsyncResponse]
	public int activityId;

	[CCAsyncResponse]
	public int refreshCurrency;

	[CCAsyncResponse]
	public int[] positions;

	[CCAsyncResponse]
	public int discount;

	[CCAsyncResponse]
	public int freeNumber;

	/// <summary>
	/// These times are DateTime values rather than strings as in the other turntable replies, and
	/// they start at CCObj.default_time; the counters below start at -99 until a reply sets them.
	/// </summary>
	[CCAsyncResponse]
	public DateTime endTime = CCObj.default_time;

	[CCAsyncResponse]
	public DateTime serverCurrentTime = CCObj.default_time;

	[CCAsyncResponse]
	public int state = -99;

	[CCAsyncResponse]
	public int number = -99;

	[CCAsyncResponse]
	public int totalNumber = -99;

	[CCAsyncResponse]
	public int freeRefreshNumber = -99;

	public getSuperDrawCardTurntableInfo()
	{
		route = "game.festivalHandler.getSuperDrawCardTurntableInfo";
	}
}
