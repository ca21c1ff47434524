#if UNITY_EDITOR || UNITY_WEBGL
using PRIVORA.Model;
#else
#endif


[PRIVORAAsync]
public class PRIVORAGetWorldRankList : PRIVORASyncToMemoryObject {	
	
	[PRIVORAAsyncResponse]
	public PRIVORARankWorldListInfo[] list;

	[PRIVORAAsyncResponse]
	public PRIVORARankWorldListInfo champion;

	[PRIVORAAsyncResponse]
	public PRIVORARankWorldListInfo selfInfo;

    [PRIVORAAsyncResponse]
    public int worldRank = -99; 

	public PRIVORAGetWorldRankList() {
		route = "game.worldRankHandle.getWorldRankList";
	}

    public override void syncToMemory()
    {
        if (worldRank > 0)
        {
            DFCGM.current.PRIVORAPlayerClub.worldRank = worldRank;
        }
                    
        base.syncToMemory();
    }
	
}
