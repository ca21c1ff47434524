/*
 * Requests the visiting-card flag and the sponsor flag for a visited club. syncToMemory copies
 * each received value into the local club data.
 */
using UniLinq;

public class PRIVORAGetVisitingCardFalgWrapper : PRIVORASyncToMemoryObject{
	/// <summary>发起请求-被访问的俱乐部Id</summary>
	[PRIVORAAsyncRequest]
	public int visitedClubId;
	/// <summary>院校请求-被访问想过的访问配置-1代表玩家自己的不请求</summary>
	[PRIVORAAsyncResponse]
	public int visitCardFlag = -99;
    /// <summary>院校请求-被访问玩家赞助状态-1代表玩家自己的不请求</summary>
    [PRIVORAAsyncResponse]
    public int doubleFlag;

	public PRIVORAGetVisitingCardFalgWrapper(){
		route = "game.playerHandler.getVisitingCardFalg";
	}
	
	/// <summary> 内存同步 </summary>
	public override void syncToMemory(){
		base.syncToMemory();
		// visitCardFlag starts at -99, so it is stored only when the response replaced that value.
		if(visitCardFlag != -99){
			DFCGM.current.PRIVORAPlayerClub.visitCardFlag = visitCardFlag;
        }
        // doubleFlag defaults to 0 rather than -99, so it is stored unless the response sets it to
        // -99.
        if (doubleFlag != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.doubleFlag = doubleFlag;
        }
	}
}
