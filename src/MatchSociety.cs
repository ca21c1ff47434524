/*
 * One society as seen in league matchmaking: record, experience, area, names, server, funds, rank
 * and points. GetSocietyMatchReadyInfoWrapper stores one as oppositeSociety.
 */
using UnityEngine;

public class MatchSociety : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int[] result;  //公会胜利负俱乐部数 Null
	[CCAsyncResponse]
	public int societyExp;  //公会经验
	[CCAsyncResponse]
	public int teamId = -99 ;//赛区Id
	[CCAsyncResponse]
	public string name = string.Empty ;//公会名称
	[CCAsyncResponse]
	public string leaderName = string.Empty ;//会长名稱
	[CCAsyncResponse]
	public int supportClubId = -99 ;//支持球队Id
	[CCAsyncResponse]
	public string server = string.Empty ;//服务器Id
	[CCAsyncResponse]
	public int areaId = -99 ;//赛区等级
	[CCAsyncResponse]
	public int societyMoney = -99 ;//公会资金
	[CCAsyncResponse]
	public int societyRank = -99 ;//公会排名
	[CCAsyncResponse]
	public int societyLeaguePoints = -99 ;//公会联赛积分


	public MatchSociety() { }
}
