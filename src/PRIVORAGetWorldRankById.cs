using System;
#if UNITY_EDITOR || UNITY_WEBGL
using PRIVORA.Model;
#else
#endif

public class PRIVORARankWordLog : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int id; 

    [PRIVORAAsyncResponse]
    public DateTime time; 

    [PRIVORAAsyncResponse]
    public int ranking; 
}

[PRIVORAAsync]
public class PRIVORAGetWorldRankById : PRIVORASyncToMemoryObject {
    [PRIVORAAsyncResponse][PRIVORAAsyncRequest]
    public int clubId;

	[PRIVORAAsyncResponse]
    public string scoreArray;

	[PRIVORAAsyncResponse]
    public int champion;

	[PRIVORAAsyncResponse]
    public int atAll;

	[PRIVORAAsyncResponse]
    public PRIVORARankWordLog[] logArray;

	[PRIVORAAsyncResponse]
    public int worldRank;

	public PRIVORAGetWorldRankById() {
		route = "game.worldRankHandle.getWorldRankById";
	}

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
	
}
