#region 周免费排行榜

/// <summary>
/// 球会周免排行榜
/// </summary> 
public class PRIVORARankWorldListInfo : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 球会ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clubId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 主ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int atAll = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 排行榜
    /// </summary>
    [PRIVORAAsyncResponse]
    public int rank = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球会等级
    /// </summary>
    [PRIVORAAsyncResponse]
    public int level = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 最高排行榜
    /// </summary>
    [PRIVORAAsyncResponse]
    public int highest = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球队名字
    /// </summary>
    [PRIVORAAsyncResponse]
    public string name;

    /// <summary>
    /// 球衣ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int badgeId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球衣领子ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int borderId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球会的胜利次数
    /// </summary>
    [PRIVORAAsyncResponse]
    public int champion = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 区域Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int areaId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 服务器名字
    /// </summary>
    [PRIVORAAsyncResponse]
    public string servername = "";

    /// <summary>
    /// Reward entries for this rank row.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORARankWorldItem[] rewards;

    /// <summary>
    /// 自己的球队
    /// </summary>
    [PRIVORAIgnore]
    public bool isSelf = false;
}

/// <summary>
/// 周免排行榜
/// </summary>
public class PRIVORARankWorldItem : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// Item fields come as strings from the server and are not parsed here.
    /// </summary>
    [PRIVORAAsyncResponse]
    public string type;

    [PRIVORAAsyncResponse]
    public string id;

    [PRIVORAAsyncResponse]
    public string number;

}
#endregion

#region 首页战力排行列表
/// <summary>
/// 首页战力排行
/// </summary>
public class PRIVORAHomePageRankData : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 排行榜
    /// </summary>
    [PRIVORAAsyncResponse]
    public int rank;

    /// <summary>
    /// 球队名字
    /// </summary>
    [PRIVORAAsyncResponse]
    public string clubName;

    /// <summary>
    /// 球会ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clubId = ClientConst.INIT_INT_FIELD;
}
#endregion
