using System;
#if UNITY_EDITOR || UNITY_WEBGL
using PRIVORA.Model;
#else
#endif


[PRIVORAAsync]
public class PRIVORAGetCrossWorldRank : PRIVORASyncToMemoryObject {	

	[PRIVORAAsyncResponse]
	public PRIVORARankWorldListInfo[] list;

	[PRIVORAAsyncResponse]
	public PRIVORARankWorldListInfo champion;

	[PRIVORAAsyncResponse]
	public PRIVORARankWorldListInfo selfInfo;

	public PRIVORAGetCrossWorldRank() {
		route = "game.worldRankHandle.getCrossWorldRank";
	}

    public override void syncToMemory()
    {                
        base.syncToMemory(); 

        DFCGM.current.PRIVORAPlayerClub.SetWorldRankNumDic(list);  
        DFCGM.current.PRIVORAPlayerClub.lastRequestTime = System.DateTime.Now;

    }
	
}
