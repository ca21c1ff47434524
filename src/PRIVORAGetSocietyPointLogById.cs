#if UNITY_EDITOR || UNITY_WEBGL
using PRIVORA.Model;
#else
#endif

public class PRIVORASocietyRankLog : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int id;

    [PRIVORAAsyncResponse]
    public string clubName;

    [PRIVORAAsyncResponse]
    public System.DateTime time;

    [PRIVORAAsyncResponse]
    public int point;

    public bool isBoss;
}

[PRIVORAAsync]
public class PRIVORAGetSocietyPointLogById : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int societyId;

    [PRIVORAAsyncResponse]
    public PRIVORASocietyRankLog[] worldRankPointLog;

    [PRIVORAAsyncResponse]
    public PRIVORASocietyRankLog[] societyPointLog;

    [PRIVORAAsyncResponse]
    public PRIVORASocietyRankLog[] societyMatchPointLog;

    [PRIVORAAsyncResponse]
    public PRIVORASocietyRankLog[] societyWorldBossLog;

    public PRIVORAGetSocietyPointLogById()
    {
        route = "game.societyHandler.getSocietyPointLogById";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
