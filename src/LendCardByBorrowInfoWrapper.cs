/*
 * Lends a card against another club's borrow request on lendCardByBorrowInfo. The reply's lease
 * counters, lease record and card array stay on the wrapper, and syncToMemory only logs.
 */
using UnityEngine;

public class LendCardByBorrowInfoWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int lendCardId;  //人家求租的卡Id
	[CCAsyncRequest]
	public int societyLeaseId;  //求租Id

	[CCAsyncResponse]
	public int cardId;  //自己出租的卡Id
	[CCAsyncResponse]
	public ClubLeaseCard leaseCard;  //球队与出租与求租卡信息
	[CCAsyncResponse]
	public int societyId ;//公会id
	[CCAsyncResponse]
	public SocietyLeaseInfo societyLeaseInfo;  //球队今日借出卡信息
	[CCAsyncResponse]
	public Card[] card;  //出借出去的卡Card的数量Is  Null(求借成功后返回归还卡的卡牌列表)

    public LendCardByBorrowInfoWrapper()
    {
        route = "game.playerHandler.lendCardByBorrowInfo";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
		// Logs only when the array is non-null, non-empty and its first entry is non-null.
		if(card!= null && card.Length > 0 && card[0]!= null) {
			Debug.Log(card[0].name);
		}
	}
}
