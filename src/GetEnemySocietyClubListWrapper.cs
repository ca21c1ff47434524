/*
 * Requests an opposing society's club list by area, self flag and society id on
 * getEnemySocietyClubList. The returned MatchSocietyClub array stays on the wrapper.
 */
using UnityEngine;

public class GetEnemySocietyClubListWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int teamId = -99 ;//赛区Id
	[CCAsyncRequest]
	public int isMe = -99 ;//是否自己（自己为0)
	[CCAsyncRequest]
	public int oppositeSocietyId = -99 ;

	[CCAsyncResponse]
	public MatchSocietyClub[] oppositeSocietyClubs;  //公会球队列表


    public GetEnemySocietyClubListWrapper()
    {
        route = "game.societyHandler.getEnemySocietyClubList";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
