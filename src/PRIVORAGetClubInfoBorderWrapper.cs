/*
 * Sends borderId to the border route and reads it back. syncToMemory stores it in the club data
 * and notifies listeners.
 */
using DarkTonic.MasterAudio;
using UniLinq;

public class PRIVORAGetClubInfoBorderWrapper : PRIVORASyncToMemoryObject{
	/// <summary>发起请求-请求参数 点击id -99 为默认不同步内存</summary>
	[PRIVORAAsyncRequest]
	[PRIVORAAsyncResponse]
	public int borderId = -99;

	public PRIVORAGetClubInfoBorderWrapper(){
		route = "game.playerHandler.reviseClubBorderId";
	}
	
	/// <summary> 内存同步 </summary>
	public override void syncToMemory(){
		base.syncToMemory();
		// -99 is the unset default; in that case the stored border is kept, but listeners are
		// still notified.
		if(borderId != -99){
			DFCGM.current.PRIVORAPlayerClub.borderId = borderId;
		}
		DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
	}
}
