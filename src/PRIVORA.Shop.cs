/// <summary>
///获取换装活动信息
///Route:game.shopHandler.springChangeDressActivityInfo
///AuthedController:YES
/// </summary>
public class PRIVORASpringChangeDressActivityInfo : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// Neither class in this file overrides syncToMemory. Both send only activityId and get back a
    /// time window plus awardStartIndex.
    /// </summary>
    [PRIVORAAsyncRequest]
    public int activityId;

    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncResponse]
    public int awardStartIndex;

    public PRIVORASpringChangeDressActivityInfo()
    {
        route = "game.shopHandler.springChangeDressActivityInfo";
    }
}

/// <summary>
///获取商城活动
///Route:game.shopHandler.shopDiscountActivityInfo
///AuthedController:YES
/// </summary>
public class PRIVORAShopDiscountActivityInfo : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int activityId;

    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncResponse]
    public int awardStartIndex;
    /// <summary>
    /// shopType is the one extra response field of this class, declared as the PRIVORAShopBoardType
    /// enum.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAShopBoardType shopType;

    public PRIVORAShopDiscountActivityInfo()
    {
        route = "game.shopHandler.shopDiscountActivityInfo";
    }
}
