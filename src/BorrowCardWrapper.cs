/*
 * Posts a borrow request with card ability, position and message on the borrowCard route. The
 * reply brings the club's lease counters, society id and a SocietyLeaseInfo, and none of these is
 * written to GM.current.playerClub here.
 */
using UnityEngine;

public class BorrowCardWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int cardAbility;  //借卡抽卡id
	[CCAsyncRequest]
	public int cardPosition;  //借卡球员位置
	[CCAsyncRequest]
	public string inputText;  //求借留言

	[CCAsyncResponse]
	public ClubLeaseCard leaseCard;  //球队与出租与求租卡信息
	[CCAsyncResponse]
	public int societyId ;//公会id
	[CCAsyncResponse]
	public SocietyLeaseInfo societyLeaseInfo;

    public BorrowCardWrapper()
    {
        route = "game.playerHandler.borrowCard";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
		bool tempShow = leaseCard.lendCardTime!= CCObj.default_time;
	}
}
