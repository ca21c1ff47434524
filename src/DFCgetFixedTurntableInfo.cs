/// <summary>
/// Info reply for the fixed turntable, with the usual slot list, activity id and string time range
/// plus a luck value.
/// </summary>
public class DFCgetFixedTurntableInfo : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORATurnTableInfo[] turnTableInfos;

    [PRIVORAAsyncResponse]
    public int activityId;

    [PRIVORAAsyncResponse]
    public string startTime;

    [PRIVORAAsyncResponse]
    public string endTime;

    [PRIVORAAsyncResponse]
    public int luck;

    public DFCgetFixedTurntableInfo()
    {
        this.route = "game.festivalHandler.getFixedTurntableInfo";
    }
}

/// <summary>
/// Describes one turntable slot set: the prizes, what a single or ten draw costs, what the player
/// holds, and the VIP and level gates. The sequence board shows its VIP icon only when vipLevel is
/// above 0.
/// </summary>
public class PRIVORATurnTableInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroup;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup consumeItemGroup;

    /// <summary>
    /// 拥有道具
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup haveItemGroup;

    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup consumeTenItemGroup;

    [PRIVORAAsyncResponse]
    public int bestItem;

    [PRIVORAAsyncResponse]
    public int vipLevel;

    [PRIVORAAsyncResponse]
    public int level;

    /// <summary>
    /// Kept as an int array rather than one flag.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int[] bestTableGotInfo;

    [PRIVORAAsyncResponse]
    public int consumeOneDiamond;

    [PRIVORAAsyncResponse]
    public PRIVORATurnTableExtraInfo[] extraInfo;
}
