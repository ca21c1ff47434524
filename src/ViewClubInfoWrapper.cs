/*
 * Looks up a club's society id, formation, privilege and lineup cards by playerId on viewClubInfo.
 * It copies the society id and privilege into GM.current.playerClub when they are not -99.
 */
using UnityEngine;

public class ViewClubInfoWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int playerId;  //球队id

	[CCAsyncResponse]
	public int societyId = -99 ;//公会id
	[CCAsyncResponse]
	public int formationId;  //阵形
	[CCAsyncResponse]
	public int societyPrivilegeId = -99 ;//公会成员职位
	[CCAsyncResponse]
	public Card[] lineupInfo;  //球队阵容信息


    public ViewClubInfoWrapper()
    {
        route = "game.societyHandler.viewClubInfo";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
		
		if(societyId!= -99) {
			GM.current.playerClub.societyId = societyId;
		}
		if(societyPrivilegeId!= -99) {
			GM.current.playerClub.societyPrivilegeId = societyPrivilegeId;
		}
	}
}
