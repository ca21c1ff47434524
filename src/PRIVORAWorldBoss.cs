/// <summary>
/// 友谊赛战场信息
/// </summary>
public class PRIVORAWorldBossGuildInfo : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 军团（竞猜奖励）
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup reward;

    /// <summary>
    /// 公会ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int societyId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 排名
    /// </summary>
    [PRIVORAAsyncResponse]
    public int rank = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 公会名字
    /// </summary>
    [PRIVORAAsyncResponse]
    public string societyName = string.Empty;

    /// <summary>
    /// 球衣ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int societyBadgeId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 积分
    /// </summary>
    [PRIVORAAsyncResponse]
    public int score = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 进球数 ： -1
    /// </summary>
    [PRIVORAAsyncResponse]
    public int goalNum = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 区域Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int areaId = ClientConst.INIT_INT_FIELD;
}

/// <summary>
/// 友谊赛战场信息
/// </summary>
public class PRIVORAWorldBossClubInfo : PRIVORAAsyncNetEntity
{

    /// <summary>
    /// 球队（竞猜奖励）
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAItemGroup reward;

    /// <summary>
    /// 球会ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clubId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 排名
    /// </summary>
    [PRIVORAAsyncResponse]
    public int rank = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球会名字
    /// </summary>
    [PRIVORAAsyncResponse]
    public string clubName = string.Empty;

    /// <summary>
    /// 球衣ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int badgeId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球衣领子样式
    /// </summary>
    [PRIVORAAsyncResponse]
    public int borderId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 连败次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int winNum = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// Area id of the club.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int areaId = ClientConst.INIT_INT_FIELD;
}
