/*
 * Sends badgeId to the badge route. syncToMemory copies it into the club data and notifies
 * listeners.
 */
using DarkTonic.MasterAudio;
using UniLinq;

public class PRIVORAGetClubInfoImgWrapper : PRIVORASyncToMemoryObject{
	/// <summary>发起请求-请求参数 徽章id</summary>
	[PRIVORAAsyncRequest]
	public int badgeId;

	public PRIVORAGetClubInfoImgWrapper(){
		route = "game.playerHandler.reviseClubBadgeId";
	}
	
	/// <summary> 内存同步 </summary>
	public override void syncToMemory(){
		base.syncToMemory();
		// There is no sentinel check here, so whatever badgeId holds, including the default 0, is
		// stored.
		DFCGM.current.PRIVORAPlayerClub.badgeId=badgeId;
		DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
	}
}
