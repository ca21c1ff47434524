#if UNITY_EDITOR || UNITY_WEBGL
using PRIVORA.Model;
#else
#endif

[PRIVORAAsync]
public class PRIVORAGetAllShortRankListWrapper : PRIVORASyncToMemoryObject {
    
    [PRIVORAAsyncResponse]
    public PRIVORAHomePageRankData[] qualifyRankList;

    [PRIVORAAsyncResponse]
    public PRIVORAHomePageRankData clubRankInfo;

    public PRIVORAGetAllShortRankListWrapper() {
        route = "game.rankHandler.getAllShortRankList";
    }

    public override void syncToMemory()
    {        
        base.syncToMemory();
    }
	
}
