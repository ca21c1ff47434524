/*
 * Fetches pre-match state for one area on getSocietyMatchReadyInfo, then copies the end time,
 * opposing society and server name into GM.current.playerClub. Each copy is guarded, so a missing
 * value leaves the club's earlier one in place.
 */
using System;
using UnityEngine;

public class GetSocietyMatchReadyInfoWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int teamId;  //赛区Id

	[CCAsyncResponse]
	public MatchSociety oppositeSociety;  //对方公会信息Null
	[CCAsyncResponse]
	public int mySocietyRank = -99 ;//公会排名
	[CCAsyncResponse]
	public int mySocietyLeaguePoints = -99 ;//公会联赛积分
	[CCAsyncResponse]
	public string myServer = string.Empty ;//我方所在服务器
	[CCAsyncResponse]
	public DateTime fightStartTime = CCObj.default_time ;//对赛开始时间
	[CCAsyncResponse]
	public DateTime fightEndTime = CCObj.default_time ;//对赛结束时间
	[CCAsyncResponse]
	public int battleNum = -99 ;//已打赛局次数
	[CCAsyncResponse]
	public int totalBattleNum = -99 ;//需要的赛局次数
	[CCAsyncResponse]
	public int isWin = -99 ;//是否胜利
	[CCAsyncResponse]
	public int isEnter = -99 ;//是否报名
	[CCAsyncResponse]
	public int[] myResult ;//各场所得tipao数  Null


    public GetSocietyMatchReadyInfoWrapper()
    {
        route = "game.societyHandler.getSocietyMatchReadyInfo";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
		// Compared against CCObj.default_time, the field's initializer, so an unset end time does
		// not overwrite the stored one.
		if (fightEndTime != CCObj.default_time)
        {
            GM.current.playerClub.fightEndTime = fightEndTime;
        }

		if(oppositeSociety!= null) {
			GM.current.playerClub.oppositeSociety = oppositeSociety;
		}
		// myServer starts as string.Empty, which passes this null check, so an empty name is still
		// copied.
		if(myServer!= null) {
			GM.current.playerClub.myServer = myServer;
		}
	}
}
