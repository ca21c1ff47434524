/*
 * Swaps a rented card on replaceRentCard: removes borrowdCardId from the rent cards, applies the
 * reply's lineups, refreshes fetters and rebuilds gameLendCardIds.
 */
using UniLinq;
using UnityEngine;

public class ReplaceRentCardWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int societyLeaseId;  //求租Id
	[CCAsyncRequest]
	public int borrowdCardId;  //求借卡球卡Id

	[CCAsyncResponse]
	public Lineup lineup;  //我方阵容
	[CCAsyncResponse]
	public Lineup lineupGuest;  //我方板凳

    public ReplaceRentCardWrapper()
    {
        route = "game.playerHandler.replaceRentCard";
    }

	public override void syncToMemory()
	{

		// Unlike in RelieveLendCardWrapper, the deletion here runs before base.syncToMemory.
		int[] tempIds = new int[]{borrowdCardId};
		Card[] tempDelectCards = GM.current.playerClub.DeleteRentCard(tempIds);
		base.syncToMemory();
		GM.current.playerClub.lineup = lineup;
		GM.current.playerClub.lineupGuest = lineupGuest;
		GM.current.playerClub.resetCardFetter(tempDelectCards,RefreshFetterType.DeleteCards);
		// Same id > rentIdAdds filter as BorrowCardByLendInfoWrapper, applied after the deletion.
		Card[] tempArr = GM.current.playerClub.cards.Where(a=>a.id >GM.current.playerClub.rentIdAdds).ToArray();
		GM.current.playerClub.gameLendCardIds = tempArr;
	}
}
