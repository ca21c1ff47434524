using System;

/// <summary>
/// 协助比赛的预先球员ID
/// </summary>
public class PRIVORATeamCardInfo : PRIVORAAsyncNetEntity
{

    /// <summary>
    /// 排序
    /// </summary>
    [PRIVORAAsyncResponse]
    public int sortId=ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球员ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int teamId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 过期时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public DateTime expireTime = PRIVORAObj.default_time;

    /// <summary>
    /// 开启状态
    /// </summary>
    [PRIVORAAsyncResponse]
    public int openState=1;

}
