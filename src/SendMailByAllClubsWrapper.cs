/*
 * Sends a mail title and body to all clubs on sendMailByAllClubs. It copies the returned society
 * id and privilege into GM.current.playerClub, each only when it is not -99.
 */
using UnityEngine;

public class SendMailByAllClubsWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public string mailTitle;  //邮件标题
	[CCAsyncRequest]
	public string mailContent;  //邮件内容

	[CCAsyncResponse]
	public int societyId = -99 ;//公会id
	[CCAsyncResponse]
	public int societyPrivilegeId = -99 ;//公会成员职位


    public SendMailByAllClubsWrapper()
    {
        route = "game.societyHandler.sendMailByAllClubs";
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
