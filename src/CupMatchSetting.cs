/*
 * Response describing the current cup round: round numbers, club count, round boundary times, the
 * server clock, a diamond price base, win awards and rank scores.
 */
using System;

public class CupMatchSetting : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int curRound = -99;
	[CCAsyncResponse]
	public int startRound = -99;
	[CCAsyncResponse]
	public int numberOfClubs = -99;
	[CCAsyncResponse]
	public DateTime curRoundBeginTime = CCObj.default_time;
	[CCAsyncResponse]
	public DateTime curRoundEndTime = CCObj.default_time;
	[CCAsyncResponse]
	public DateTime nextRoundPreBeginTime = CCObj.default_time;
	[CCAsyncResponse]
	public DateTime nextRoundBeginTime = CCObj.default_time;
	[CCAsyncResponse]
	public DateTime curRoundFinishTime = CCObj.default_time;
	/// <summary>
	/// Like every DateTime here, it stays CCObj.default_time when the response omits it, so compare
	/// against that sentinel before using it.
	/// </summary>
	[CCAsyncResponse]
	public DateTime serverCurrentTime = CCObj.default_time;
	[CCAsyncResponse]
	public int buyTimeDiamondBase = -99;
	[CCAsyncResponse]
	public string cupMatchName;
	[CCAsyncResponse]
	public ItemGroup[] winAwards;
	/// <summary>
	/// worldRankWinScores and winAwards stay null when absent.
	/// </summary>
	[CCAsyncResponse]
	public int[] worldRankWinScores;
	[CCAsyncResponse]
	public int localServerOnly;
}
