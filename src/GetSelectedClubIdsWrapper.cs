/*
 * Sends an area and a society id on getSelectedClubIds and receives club ids. teamId has no -99
 * default, unlike societyId.
 */
using UnityEngine;

public class GetSelectedClubIdsWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int teamId;  //赛区Id
	[CCAsyncRequest]
	public int societyId = -99 ;//公会Id

	[CCAsyncResponse]
	public int[] ClubIds;  //公会球队搜索列表


    public GetSelectedClubIdsWrapper()
    {
        route = "game.societyHandler.getSelectedClubIds";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
