/*
 * Requests an opposing club's society-match lineup on getSocietyClubLineup. It stores the returned
 * arena lineup and cards on GM.current.playerClub; a null value keeps the club's earlier one.
 */
using UnityEngine;

public class GuildMatchLineupWrapper : SyncToMemoryObject
{
	[CCAsyncRequest]
	public int teamId = -99 ;//赛区Id
	[CCAsyncRequest]
	public int oppositeClubId = -99 ;//对手球队Id

	[CCAsyncResponse]
	public ArenaTeam arenaLineup;  //竞技场阵容对象  包含cardIds数据哟
	[CCAsyncResponse]
	public Card[] arenaCards;  //竞技场卡牌


    public GuildMatchLineupWrapper()
    {
        route = "game.societyHandler.getSocietyClubLineup";
    }

	public override void syncToMemory()
	{
		base.syncToMemory();
		if(arenaLineup!= null) {
			GM.current.playerClub.arenaLineup = arenaLineup;
		}
		if(arenaCards!= null) {
			GM.current.playerClub.arenaCards = arenaCards;
		}
	}
}
