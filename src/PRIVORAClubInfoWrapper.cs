/*
 * Sends changeName to the rename route. syncToMemory copies a non-empty name into the club data
 * and then notifies listeners.
 */
using DarkTonic.MasterAudio;
using UniLinq;

public class PRIVORAClubInfoWrapper : PRIVORASyncToMemoryObject{
	/// <summary>发起请求-修改名字</summary>
	[PRIVORAAsyncRequest]
	public string changeName = "";

	//不需要返回
	public PRIVORAClubInfoWrapper(){
		route = "game.playerHandler.reviseClubName";
	}
	
	/// <summary> 内存同步 </summary>
	public override void syncToMemory(){
		base.syncToMemory();
        // The empty default means no name was set, so the stored name is kept.
        if (changeName != "")
		{
			DFCGM.current.PRIVORAPlayerClub.name = changeName;			
		}
		DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
 	}
}
