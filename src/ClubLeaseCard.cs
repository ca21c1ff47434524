/*
 * A club's lending and borrowing counters and times, returned in the leaseCard field of several
 * lease wrappers; its fields start at -99 or CCObj.default_time.
 */
using System;
using UnityEngine;

public class ClubLeaseCard : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public DateTime lendCardTime = CCObj.default_time ;//球队出租卡时间
	[CCAsyncResponse]
	public int lendCardCount = -99 ;//球队可出租卡数
	[CCAsyncResponse]
	public int lendCardCurCount = -99 ;//球队当前出租卡数
	[CCAsyncResponse]
	public int lendCardId = -99 ;//出租卡Id
	[CCAsyncResponse]
	public DateTime borrowCardTime = CCObj.default_time ;//球队求借卡时间
	[CCAsyncResponse]
	public int borrowCardCurCount = -99 ;//球队当前求借卡数
	/// <summary>
	/// Declared int here, while SocietyLeaseInfo.leaseCardTime is a DateTime.
	/// </summary>
	[CCAsyncResponse]
	public int leaseCardTime = -99 ;//租借卡时间


	public ClubLeaseCard() { }
}
