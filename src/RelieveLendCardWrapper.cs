/*
 * Ends a card lease on relieveLendCard. It then replaces both lineups with the reply's, removes
 * card wyCardId from the club's rent cards and refreshes fetters for the removed cards.
 */
using UnityEngine;

public class RelieveLendCardWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int wyCardId;  //我方租借卡Id

	[CCAsyncResponse]
	public int cardId;  //对方租借卡id
	[CCAsyncResponse]
	public ClubLeaseCard leaseCard;  //球队与出租与求租卡信息
	[CCAsyncResponse]
	public Lineup lineup;  //我方阵容
	[CCAsyncResponse]
	public Lineup lineupGuest;  //我方板凳
    public RelieveLendCardWrapper()
    {
        route = "game.playerHandler.relieveLendCard";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
		// Assigned without null checks, so a null lineup in the reply replaces the club's lineup.
		GM.current.playerClub.lineup = lineup;
		GM.current.playerClub.lineupGuest = lineupGuest;
		int[] tempIds = new int[]{wyCardId};
		Card[] tempDelectCards = GM.current.playerClub.DeleteRentCard(tempIds);
		GM.current.playerClub.resetCardFetter(tempDelectCards,RefreshFetterType.DeleteCards);
	}
}
