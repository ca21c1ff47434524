/*
 * Reads the society league's season status on getSocietyMatchStatus. It records the server clock
 * alongside the local clock on GM.current.playerClub and fills round from curRound.
 */
using System;
using UnityEngine;

public class GetSocietyMatchStatusWrapper : SyncToMemoryObject
{
	/// <summary>
	/// Has no CCAsyncResponse marker; syncToMemory derives its value from curRound.
	/// </summary>
	public string round;  //赛季信息
	[CCAsyncResponse]
	public int open;  //是否已经开赛
	[CCAsyncResponse]
	public int stage = -99 ;//公会联赛赛季阶段
	[CCAsyncResponse]
	public DateTime serverTime = CCObj.default_time ;//服务器端当前时间
	[CCAsyncResponse]
	public int curRound = -99 ;//公会联赛赛季次数
	[CCAsyncResponse]
	public DateTime beginTime = CCObj.default_time ;//公会联赛开始时间
	[CCAsyncResponse]
	public DateTime endTime = CCObj.default_time ;//公会联赛结束时间
	[CCAsyncResponse]
	public DateTime openTime = CCObj.default_time ;//公会联赛开启时间
	[CCAsyncResponse]
    public SocietyMatchTeam[] teams; 
	[CCAsyncResponse]
	public float costConstant = -99 ;//联赛价格常数
	/// <summary>
	/// These two start from fixed values instead of the -99 marker.
	/// </summary>
	[CCAsyncResponse]
	public int minReputationPoint = 30000 ;//报名花费声望下限
	[CCAsyncResponse]
	public int totalSelectNumber = 7 ;//每场选择球出战人数


    public GetSocietyMatchStatusWrapper()
    {
        route = "game.societyHandler.getSocietyMatchStatus";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
		if(serverTime!= CCObj.default_time) {
			GM.current.playerClub.serverCurrentTime = serverTime;
            // Taken in the same step as serverTime, so the pair records one moment on both clocks.
            GM.current.playerClub.localTime = DateTime.Now;
		}
		// Runs even when curRound is still -99, in which case getCapitalizationNum receives -99.
		round = GM.current.playerClub.getCapitalizationNum(curRound);
	}
}
