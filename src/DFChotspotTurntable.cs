/// <summary>
/// Hotspot turntable messages: info, single draw and ten draw. All three carry a luck value, so
/// every draw reply also returns the updated luck next to the prizes.
/// </summary>
public class DFCgetHotspotTurntableInfo : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORATurnTableInfo[] turnTableInfos;

    [PRIVORAAsyncResponse]
    public int activityId;

    [PRIVORAAsyncResponse]
    public string startTime;

    [PRIVORAAsyncResponse]
    public string endTime;

    //剩余幸运
    [PRIVORAAsyncResponse]
    public int luck;

    public DFCgetHotspotTurntableInfo()
    {
        route = "game.festivalHandler.getHotspotTurntableInfo";
    }
}

public class DFCgetHotspotTurntableAward : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    [PRIVORAAsyncResponse]
    public int resultId;

    [PRIVORAAsyncResponse]
    public int paoma;

    /// <summary>
    /// Sent back with the single-draw result.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int luck;

    public DFCgetHotspotTurntableAward()
    {
        route = "game.festivalHandler.getHotspotTurntableAward";
    }
}

public class DFCgetHotspotTurntableTenAward : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    /// <summary>
    /// Holds one entry per draw, and paoma below holds an array to match.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int[] resultId;

    [PRIVORAAsyncResponse]
    public int[] paoma;

    [PRIVORAAsyncResponse]
    public int luck;

    public DFCgetHotspotTurntableTenAward()
    {
        route = "game.festivalHandler.getHotspotTurntableTenAward";
    }
}
