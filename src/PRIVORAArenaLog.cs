/*
 * Holds one arena match record from an async response: when it was recorded, the opponent's name,
 * id, badge, border and level, the score string, state and a read flag. PRIVORASuperArenaLog
 * reuses the same fields unchanged.
 */
using System;

public class PRIVORAArenaLog : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public DateTime recordTime;

	[PRIVORAAsyncResponse]
	public string oppositeName;

	[PRIVORAAsyncResponse]
	public string score;

	[PRIVORAAsyncResponse]
	public PRIVORAArenaMatchLogState state;

	[PRIVORAAsyncResponse]
	public bool readBadge;

	[PRIVORAAsyncResponse]
	public int oppositeBorderId;
	/// <summary>
	/// attackOrDefence and the later fields that have initializers start at -99, while homeOrAway
	/// starts at 0.
	/// </summary>
	[PRIVORAAsyncResponse]
	public int attackOrDefence = -99;
	[PRIVORAAsyncResponse]
	public int matchState = -99;
	[PRIVORAAsyncResponse]
	public int oppositeId = -99;
	[PRIVORAAsyncResponse]
	public int oppositeBadgeId = -99;
	[PRIVORAAsyncResponse]
	public int oppositeClubLevel = -99;

	[PRIVORAAsyncResponse]
	public int homeOrAway;
	[PRIVORAAsyncResponse]
	public int cupVary = -99;

	[PRIVORAAsyncResponse]
	public int detailResultId = -99;
}


/// <summary>
/// 超级联赛信息
/// </summary>
public class PRIVORASuperArenaLog : PRIVORAArenaLog
{
}
