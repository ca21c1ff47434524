/*
 * Sends a lease id on the borrowCardByLendInfo route. After base.syncToMemory, it rebuilds the
 * club's gameLendCardIds from the club's card list.
 */
using UniLinq;
using UnityEngine;

public class BorrowCardByLendInfoWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int societyLeaseId;  //求租Id

	[CCAsyncResponse]
	public Card[] card;  //出借出去的卡Card的数量Is
	[CCAsyncResponse]
	public ClubLeaseCard leaseCard;  //球队与出租与求租卡信息
	[CCAsyncResponse]
	public int societyId ;//公会id
	[CCAsyncResponse]
	public SocietyLeaseInfo societyLeaseInfo;  //球队今日借出卡信息

    public BorrowCardByLendInfoWrapper()
    {
        route = "game.playerHandler.borrowCardByLendInfo";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
		// Keeps only cards whose id exceeds rentIdAdds; with rentIdAdds 1000 and card ids 12 and
		// 1004, only the card with id 1004 stays.
		Card[] tempArr = GM.current.playerClub.cards.Where(a=>a.id >GM.current.playerClub.rentIdAdds).ToArray();
		GM.current.playerClub.gameLendCardIds = tempArr;
	}
}
