/*
 * Response summary of one cup match: its id and name, open state, notify flag, match type, start
 * and current round, and three dates.
 */
using System;

public class CupMatchInfo : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int matchId = -99;
	[CCAsyncResponse]
	public string cupMatchName = "";
	[CCAsyncResponse]
	public int openState = -99;
	/// <summary>
	/// Each date starts at CCObj.default_time, the sentinel that GetAllMatchItems compares against
	/// to detect a value the server did not send.
	/// </summary>
	[CCAsyncResponse]
	public DateTime cupMatchLaunchDate = CCObj.default_time;
	[CCAsyncResponse]
	public DateTime cupMatchCloseDate = CCObj.default_time;
	[CCAsyncResponse]
	public DateTime championResultDate = CCObj.default_time;
	[CCAsyncResponse]
	public int notifyCupMatch = -99;
	[CCAsyncResponse]
	public int matchTypeId = -99;
	[CCAsyncResponse]
	public int startRound = -99;
	[CCAsyncResponse]
	public int curRound = -99;
}
