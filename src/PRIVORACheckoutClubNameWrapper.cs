/*
 * Sends twenty generated club names to the checkout route and receives a list back in arrClubName.
 * syncToMemory then notifies the club data's listeners without copying any field.
 */
using DarkTonic.MasterAudio;
using UniLinq;

public class PRIVORACheckoutClubNameWrapper : PRIVORASyncToMemoryObject{
	[PRIVORAAsyncResponse]
	public  string[] arrClubName;
	/// <summary>发起请求 传随机的队名库过去，俱乐部名字！</summary>
	[PRIVORAAsyncRequest]
	[PRIVORAAsyncResponse]
	public string[] randomNames;

	public PRIVORACheckoutClubNameWrapper(){
		route = "game.playerHandler.checkoutClubName";
	}
	
	/// <summary> 内存同步 </summary>
	public override void syncToMemory(){
		base.syncToMemory();
		DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
	}
}
