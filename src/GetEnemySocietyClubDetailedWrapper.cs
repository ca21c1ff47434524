/*
 * Fetches one opposing club's details by area and club id on getEnemySocietyClubDetailed: two
 * RankLineUpData lineups with their card arrays, attributes and card totals. syncToMemory only
 * calls base, so none of these fields is copied into GM.current.playerClub.
 */
using UnityEngine;

public class GetEnemySocietyClubDetailedWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int teamId = -99 ;//赛区Id
	[CCAsyncRequest]
	public int societyClubId = -99 ;//公会球队Id

	[CCAsyncResponse]
	public Card[] lineupCards;  //球队卡牌
	[CCAsyncResponse]
	public CommonAttribute commonAttribute;  //球队属性
	[CCAsyncResponse]
	public TotalCards[] tmpTotalCardList;  //球队卡牌数据
	[CCAsyncResponse]
	public RankLineUpData lineup;  //我方阵容
	[CCAsyncResponse]
	public RankLineUpData lineupGuest;  //我方板凳
	[CCAsyncResponse]
	public Card[] lineupGuestCards;  //球队卡牌


    public GetEnemySocietyClubDetailedWrapper()
    {
        route = "game.societyHandler.getEnemySocietyClubDetailed";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
	}
}
