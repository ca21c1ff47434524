/// <summary>
/// 获取登录送礼信息 Request
/// Route:game.festivalHandler.loginAwardInfo
/// AuthedController:YES
/// </summary>
public class PRIVORALoginAwardInfo : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// This class has no syncToMemory override, so the base behaviour applies unchanged. startTime
    /// and endTime stay strings.
    /// </summary>
    [PRIVORAAsyncResponse]
    public string startTime;
    [PRIVORAAsyncResponse]
    public string endTime;
    [PRIVORAAsyncResponse]
    public int state;

    public PRIVORALoginAwardInfo()
    {
        route = "game.festivalHandler.loginAwardInfo";
    }
}

/// <summary>
/// 领取登录送礼 Request
/// Route:game.festivalHandler.loginAward
/// AuthedController:YES
/// </summary>
public class PRIVORALoginAward : PRIVORASyncToMemoryObject
{
    /// <summary>
    /// The claim request sends nothing but its route and returns one item group.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup itemGroupStr;

    public PRIVORALoginAward()
    {
        route = "game.festivalHandler.loginAward";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }
}
