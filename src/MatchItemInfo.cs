/*
 * Response entry for one match item: type, match and timer names, a timer date, match id, notify
 * flag and state. Unset ints read -99 and the timer reads the default time sentinel.
 */
using System;

public class MatchItemInfo : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int type = -99;
	[CCAsyncResponse]
	public string matchName = string.Empty;
	[CCAsyncResponse]
	public string timerName = string.Empty;
	[CCAsyncResponse]
	public DateTime timer = CCObj.default_time;
	[CCAsyncResponse]
	public int matchId = -99;
	[CCAsyncResponse]
	public int notifyMatch = -99;
	[CCAsyncResponse]
	public int state = -99;
}
