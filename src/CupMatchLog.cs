/*
 * Response record of one cup match result: goals for each side, home or away, club names, areas,
 * badges, and match, result and NPC ids.
 */
using System;

public class CupMatchLog : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int homeGoal = -99;
	[CCAsyncResponse]
	public int enemyGoal = -99;
	[CCAsyncResponse]
	public DateTime ctime = CCObj.default_time;
	[CCAsyncResponse]
	public int homeOrAway = -99;
	/// <summary>
	/// rankId is the one int here with no -99 default, so an omitted value reads as 0 rather than
	/// as the sentinel.
	/// </summary>
	[CCAsyncResponse]
	public int rankId;
	[CCAsyncResponse]
	public string homeClubName;
	[CCAsyncResponse]
	public string enemyClubName;
	[CCAsyncResponse]
	public int enemyClubBorderId = -99;
	[CCAsyncResponse]
	public int enemyClubBadgeId = -99;
	[CCAsyncResponse]
	public string homeClubAreaName;
	[CCAsyncResponse]
	public string enemyClubAreaName;
	/// <summary>
	/// matchId and resultId share their names with the two request fields that
	/// GetPreCupMatchResultDetail sends.
	/// </summary>
	[CCAsyncResponse]
	public int matchId = -99;
	[CCAsyncResponse]
	public int resultId = -99;
	[CCAsyncResponse]
	public int matchingFlag = -99;
	[CCAsyncResponse]
	public int otherNpcId = -99;
	[CCAsyncResponse]
	public int NpcId = -99;
	[CCAsyncResponse]
	public int homeClubId = -99;
	[CCAsyncResponse]
	public int enemy = -99;
	[CCAsyncResponse]
	public int homeClubAreaId = -99;
	[CCAsyncResponse]
	public int enemyClubAreaId = -99;
}
