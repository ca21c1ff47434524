/*
 * Loads the society lease board for a range of entries on getSocietyLeaseInfo. syncToMemory copies
 * daily counts and server time into GM.current.playerClub and replaces its lended and borrowed
 * lists. It then removes the rented cards that GetDelectRentCardIds selects and refreshes card
 * fetters for them.
 */
using System;
using UnityEngine;

public class GetSocietyRentWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int beginLeaseInfoNum = -99 ;//从几号开始获取
	[CCAsyncRequest]
	public int endLeaseInfoNum = -99 ;//到几号结束

	[CCAsyncResponse]
	public SocietyLeaseInfo[] societyLeaseInfos;  //球队今日借出卡信息
	[CCAsyncResponse]
	public BorrowCardInfo[] borrowCardInfos;  //借入卡ids Null
	[CCAsyncResponse]
	public int[] lendedCardIs;  //借出卡ids Null
	[CCAsyncResponse]
	public int askCount = -99 ;//当日剩余求租次数
	[CCAsyncResponse]
	public int helpCount = -99 ;//当日剩余出租次数
	[CCAsyncResponse]
	public int askMaxCount = -99 ;//当日最大求租次数
	[CCAsyncResponse]
	public int helpMaxCount = -99 ;//当日最大出租次数
	[CCAsyncResponse]
	public int leaseCardTime = -99 ;//球队今天出租可用球卡数
	[CCAsyncResponse]
	public int borrowMaxCount = 2 ;//球队可借球卡数
	[CCAsyncResponse]
	public DateTime serverCurrentTime = CCObj.default_time ;//服务器当前时间


    public GetSocietyRentWrapper()
    {
        route = "game.societyHandler.getSocietyLeaseInfo";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
		
		// Each count is copied only when it differs from -99, so a field still at its default
		// keeps the club's earlier value.
		if(askCount!= -99) {
			GM.current.playerClub.societyAskCount = askCount;
		}
		if(helpCount!= -99) {
			GM.current.playerClub.societyHelpCount = helpCount;
		}
		if(askMaxCount!= -99) {
			GM.current.playerClub.societyAskMaxCount = askMaxCount;
		}
		if(helpMaxCount!= -99) {
			GM.current.playerClub.societyHelpMaxCount = helpMaxCount;
		}
		if(serverCurrentTime!= CCObj.default_time) {
			GM.current.playerClub.serverCurrentTime = serverCurrentTime;
		}
		// Assigned without a null check, so a null array replaces the club's list. Both lists are
		// set before SetRentCardsByBorrowCardInfo and the deletion below run.
		GM.current.playerClub.lendedCardIs = lendedCardIs;
		GM.current.playerClub.borrowCardInfos = borrowCardInfos;
		GM.current.playerClub.SetRentCardsByBorrowCardInfo();

		Card[] tempRent = GM.current.playerClub.GetRentCards(LineupMatchType.None);
		if(tempRent!= null) {
			int[] tempIds = GM.current.playerClub.GetDelectRentCardIds(tempRent,borrowCardInfos);
			// Deletion and fetter refresh happen only when at least one id comes back; when
			// tempRent is null, the whole step is skipped.
			if(tempIds.Length!=0){
				Card[] tempDelectCards = GM.current.playerClub.DeleteRentCard(tempIds);
				GM.current.playerClub.resetCardFetter(tempDelectCards,RefreshFetterType.DeleteCards);
			}
		}
		// The default here is 2, not -99, so the check passes and the club receives 2 whenever the
		// field keeps its default.
		if(borrowMaxCount!= -99) {
			GM.current.playerClub.borrowMaxCount = borrowMaxCount;
		}
		if(leaseCardTime!= -99) {
			GM.current.playerClub.leaseCardTime = leaseCardTime;
		}
	}
}
