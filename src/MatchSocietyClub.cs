using UnityEngine;

/// <summary>
/// One club in a society match listing, with its role, per-match results, look and score; this is
/// the element type of GetEnemySocietyClubListWrapper.oppositeSocietyClubs.
/// </summary>
public class MatchSocietyClub : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public SocietyPrivilege societyPrivilegeId;  //球队公会职位
	[CCAsyncResponse]
	public int[] singleResult;  //公会各球队战绩 Null
	[CCAsyncResponse]
	public string name = string.Empty ;//名称
	[CCAsyncResponse]
	public int level = -99 ;//等级
	[CCAsyncResponse]
	public int badgeId = -99 ;//球队徽章id
	[CCAsyncResponse]
	public int borderId = -99 ;//球队相框id
	[CCAsyncResponse]
	public int strength = -99 ;//球队战力
	[CCAsyncResponse]
	public int singlePoint = -99 ;//球队战绩分数


	public MatchSocietyClub() { }
}
