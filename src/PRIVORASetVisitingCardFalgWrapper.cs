using UniLinq;

/// <summary>
/// Sends the visiting-card setting. doubleFlag defaults to -99 when it is not being changed.
/// </summary>
public class PRIVORASetVisitingCardFalgWrapper : PRIVORASyncToMemoryObject{
	/// <summary>发起请求-被访问想过的访问配置</summary>
	[PRIVORAAsyncRequest]
	public int visitingCardFalg;
    /// <summary>发起请求-被访问玩家赞助配置（不需要修改的时候赋值为 -99）</summary>
    [PRIVORAAsyncRequest]
    public int doubleFlag = -99;


    public PRIVORASetVisitingCardFalgWrapper(){
		route = "game.playerHandler.setVisitingCardFalg";
	}
	
	/// <summary> 内存同步 </summary>
	public override void syncToMemory(){
		base.syncToMemory();
		// The visiting-card flag is always copied to local data; doubleFlag is copied only
		// when it is not the -99 default.
		DFCGM.current.PRIVORAPlayerClub.visitCardFlag = visitingCardFalg;
        if (doubleFlag != -99)
            DFCGM.current.PRIVORAPlayerClub.doubleFlag = doubleFlag;
	}
}
