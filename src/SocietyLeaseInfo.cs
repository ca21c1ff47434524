/*
 * One lease record between a lending club and a borrowing club, with both clubs' names, ids and
 * avatars, a state, three timestamps and a cost. Lease wrappers return it as societyLeaseInfo, and
 * GetSocietyRentWrapper returns an array of them.
 */
using System;
using UnityEngine;

public class SocietyLeaseInfo : CCAsyncNetEntity
{
	/// <summary>
	/// Carries CCIgnore rather than a response marker, unlike every other field here.
	/// </summary>
	[CCIgnore]
	public bool showSetting;
	[CCAsyncResponse]
	public int leaseType;  //租借类型 如果为0，就是求租;如果为1，就是出租 Null
	[CCAsyncResponse]
	public Card[] lendCardInfo;  //是否租借信息 Null
	[CCAsyncResponse]
	public string borrowCardInfo;  //是否租借信息 Null
	[CCAsyncResponse]
	public string borrowCard;  //是否租借卡 Null
	[CCAsyncResponse]
	public string lendName ;//出租球队名
	[CCAsyncResponse]
	public string borrowName ;//求租球队名
	[CCAsyncResponse]
	public int societyLeaseId = -99 ;//出租Id
	[CCAsyncResponse]
	public int lendClubId = -99 ;//出租球队Id
	[CCAsyncResponse]
	public int borrowClubId = -99 ;//求租球队Id
	[CCAsyncResponse]
	public int leaseState = -99 ;//出租状态
	[CCAsyncResponse]
	public DateTime lendCardTime = CCObj.default_time ;//出租时间
	[CCAsyncResponse]
	public DateTime borrowCardTime = CCObj.default_time ;//求租时间
	/// <summary>
	/// A DateTime here, while ClubLeaseCard and GetSocietyRentWrapper declare leaseCardTime as an
	/// int.
	/// </summary>
	[CCAsyncResponse]
	public DateTime leaseCardTime = CCObj.default_time ;//过期时间
	[CCAsyncResponse]
	public int lendBadgeId ;//出租球队头像
	[CCAsyncResponse]
	public int lendBorderId ;//出租球队头像框
	[CCAsyncResponse]
	public int borrowBadgeId ;//求租球队头像
	[CCAsyncResponse]
	public int borrowBorderId ;//求租球队头像框
	[CCAsyncResponse]
	public ItemGroup borrowCost ;


	public SocietyLeaseInfo() { }
}
