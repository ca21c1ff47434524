#if UNITY_EDITOR || UNITY_WEBGL
using PRIVORA.Model;
#else
#endif

[PRIVORAAsync]
public class PRIVORAGetSocietyRankListWrapper : PRIVORASyncToMemoryObject {

	[PRIVORAAsyncResponse]
	public PRIVORASocietyRankData[] societyRanklist;

	[PRIVORAAsyncResponse]
	public PRIVORASocietyRankData selfInfo;

    [PRIVORAAsyncRequest]
    public int societyId;

    [PRIVORAAsyncResponse]
    public PRIVORAApplySocietyInfo[] applySocietyInfos;
    
    public PRIVORAGetSocietyRankListWrapper() {
		route = "game.rankHandler.getSocietyRankList";
	}

    public override void syncToMemory()
    {        
        DFCGM.current.PRIVORAPlayerClub.applySocietyInfos = applySocietyInfos;
        base.syncToMemory();
    }
	
}
