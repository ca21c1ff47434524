using UnityEngine;

/// <summary>
/// Per-area league state (stage, entry flag and club ids), listed in
/// GetSocietyMatchStatusWrapper.teams.
/// </summary>
public class SocietyMatchTeam : CCAsyncNetEntity
{
	[CCAsyncResponse]
	public int teamId;  //赛区Id
	[CCAsyncResponse]
	public int curStage = -99 ;//联赛赛季阶段
	[CCAsyncResponse]
	public int myEnter = -99 ;//本赛区是否已经报名
	[CCAsyncResponse]
	public int[] ClubIds;  //红方球队Id


	public SocietyMatchTeam() { }
}
