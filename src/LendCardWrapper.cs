/*
 * Offers one card for lending on lendCard, then adds that card's society contribution to the
 * player's entry in the society club list.
 */
using UniLinq;
using UnityEngine;

public class LendCardWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int lendCardId;  //出租卡Id

	[CCAsyncResponse]
	public int cardId;  //归还卡Id
	[CCAsyncResponse]
	public ClubLeaseCard leaseCard;  //球队与出租与求租卡信息
	[CCAsyncResponse]
	public int societyId ;//公会id
	[CCAsyncResponse]
	public SocietyLeaseInfo societyLeaseInfo;  //球队今日出租信息
	[CCIgnore]
	public int showFIFAAbility;   //          球卡FIFA能力值

    public LendCardWrapper()
    {
        route = "game.playerHandler.lendCard";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();	
		ChangeSocietyClubsSum();
	}

	/// <summary>
	/// Finds the player's SocietyClub by matching its id to GM.current.playerClub.id, and the
	/// CardLendSocietySum row whose qualityId equals showFIFAAbility. It then adds that row's
	/// SocietySum to allSocietySum; with SocietySum 10 and allSocietySum 50, the entry becomes 60.
	/// If either lookup finds nothing, nothing changes.
	/// </summary>
	void ChangeSocietyClubsSum() {
		if(GM.current.playerClub.society == null || GM.current.playerClub.society.clubs == null || GM.current.playerClub.society.clubs.Length <0)
			return;
		SocietyClub temp = GM.current.playerClub.society.clubs.FirstOrDefault(a=>a.id == GM.current.playerClub.id);
		CardLendSocietySum tempCardLendSocietySum = CCEntityFactory.createBySource<CardLendSocietySum>().FirstOrDefault(a=>a.qualityId == showFIFAAbility);
		if(temp!= null&&tempCardLendSocietySum!= null) {
			temp.allSocietySum+=tempCardLendSocietySum.SocietySum;
		}
	}
}
