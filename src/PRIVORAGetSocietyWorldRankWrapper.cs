#if UNITY_EDITOR || UNITY_WEBGL
using PRIVORA.Model;
#else
#endif

[PRIVORAAsync]
public class PRIVORAGetSocietyWorldRankWrapper : PRIVORASyncToMemoryObject {

    [PRIVORAAsyncResponse]
    public PRIVORASocietyRankData[] list;

    [PRIVORAAsyncResponse]
    public PRIVORASocietyRankData champion;

    [PRIVORAAsyncResponse]
    public PRIVORASocietyRankData selfInfo;

    [PRIVORAAsyncRequest]
    public int societyId;

    public PRIVORAGetSocietyWorldRankWrapper() {
		route = "game.rankHandler.getSocietyWorldRank";
	}

    public override void syncToMemory()
    {
        base.syncToMemory();        
    }
}
