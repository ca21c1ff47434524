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
		// Both flags are copied to local data unconditionally, so a default of -99 in doubleFlag
		// is stored as -99.
		DFCGM.current.PRIVORAPlayerClub.visitCardFlag = visitingCardFalg;
        DFCGM.current.PRIVORAPlayerClub.doubleFlag = doubleFlag;
	}
}
