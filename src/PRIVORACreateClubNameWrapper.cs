/*
 * Submits clubName to the create route and receives guide states. syncToMemory hands those states
 * to the club data.
 */
using DarkTonic.MasterAudio;
using UniLinq;

public class PRIVORACreateClubNameWrapper : PRIVORASyncToMemoryObject{
	[PRIVORAAsyncResponse]
	public  PRIVORAGuideState[] guideStates;
	/// <summary>发起请求-请求参数：俱乐部名字！</summary>
	[PRIVORAAsyncRequest]
	public string clubName;

	public PRIVORACreateClubNameWrapper(){
		route = "game.playerHandler.createClubName";
	}
	
	/// <summary> 内存同步 </summary>
	public override void syncToMemory(){
		base.syncToMemory();
		// If the response carried no guide states, the local ones are left untouched.
		if(guideStates != null){
			DFCGM.current.PRIVORAPlayerClub.syncGuideStates(guideStates);
		}
	}
}
