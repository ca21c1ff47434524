/*
 * Starts a society match for guildMatchCount on startSocietyMatch and stores the returned opponent
 * on GM.current.playerClub when it is present. The results, score and area stay on the wrapper.
 */
using UnityEngine;

public class StartSocietyMatchWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int guildMatchCount = -99 ;//场次

	[CCAsyncResponse]
	public OpponentSocietyClub opponentClub;  //对战球队
	[CCAsyncResponse]
	public int[] mySingleResult;  //各场所得屠袍数 Null
	[CCAsyncResponse]
	public int mySinglePoint = -99 ;//我方战队战绩分
	[CCAsyncResponse]
	public int enemyAreaId = -99 ;//对手赛区等级


    public StartSocietyMatchWrapper()
    {
        route = "game.societyHandler.startSocietyMatch";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
		if(opponentClub!= null) {
			GM.current.playerClub.opponentClub = opponentClub;
		}
	}
}
