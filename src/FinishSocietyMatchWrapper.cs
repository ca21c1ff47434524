/*
 * Reports a finished society match on the finishSocietyMatch route: goals, quit flag, match count,
 * team names, log and opponent ids. It gets back one score, singlePoint. syncToMemory adds nothing
 * past the base call, and SupplementFinishSocietyMatchWrapper reuses all of it.
 */
using UnityEngine;

public class FinishSocietyMatchWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int ourGoal = -99 ;//我方总进球数
	[CCAsyncRequest]
	public int npcGoal = -99 ;//对方总进球数
	[CCAsyncRequest]
	public int quitMidWay = -99 ;//是否中途退出
	[CCAsyncRequest]
	public int guildMatchCount = -99 ;//场次
	[CCAsyncRequest]
	public string teamAName = string.Empty ;
	[CCAsyncRequest]
	public string teamBName = string.Empty ;
	[CCAsyncRequest]
	public int useJoyBtnWin = -99 ;//是否使用开挂功能(非开挂为0，开挂为1)
	[CCAsyncRequest]
	public string guildMatchResultLog = string.Empty ;//战斗日志
	[CCAsyncRequest]
	public int enemyAreaId = -99 ;//赛区Id
	[CCAsyncRequest]
	public int enemyClubId = -99 ;//对手球队Id

	[CCAsyncResponse]
	public int singlePoint = -99 ;//大局结束之后的比赛信息 singlePoint为大局单次得分
	/// <summary>
	/// our and their carry neither marker attribute; the constructor creates both, so they are
	/// non-null once the object is built.
	/// </summary>
	public MatchData our;
	public MatchData their;


    public FinishSocietyMatchWrapper()
    {
        route = "game.societyHandler.finishSocietyMatch";
		our = new MatchData();
		their = new MatchData();
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
