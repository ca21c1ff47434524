/*
 * Holds one arena match record: its time, the opponent's name, id, badge, level and border, the
 * score, the state and the cup change. Most ints default to -99, while recordTime,
 * oppositeBorderId and homeOrAway keep their type defaults.
 */
using System;

public class ArenaLog:CCAsyncNetEntity
{
	[CCAsyncResponse]
	public System.DateTime recordTime;

	[CCAsyncResponse]
	public string oppositeName;

	[CCAsyncResponse]
	public int attackOrDefence = -99;

	[CCAsyncResponse]
	public string score;

	[CCAsyncResponse]
	public int matchState = -99;

	[CCAsyncResponse]
	public ArenaMatchLogState state;

	[CCAsyncResponse]
	public bool readBadge;

	[CCAsyncResponse]
	public int oppositeId = -99;

	[CCAsyncResponse]
	public int oppositeBadgeId = -99;

	[CCAsyncResponse]
	public int oppositeClubLevel = -99;

	[CCAsyncResponse]
	public int cupVary = -99;

	[CCAsyncResponse]
	public int oppositeBorderId;

	[CCAsyncResponse]
	public int homeOrAway;

	[CCAsyncResponse]
	public int detailResultId = -99;
}
