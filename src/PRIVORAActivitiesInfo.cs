using UnityEngine;

/// <summary>
/// Server reply describing one activity and whether it is open.
/// </summary>
public class PRIVORAActivitiesInfo : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 活动类型 
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAActiveType type;

    /// <summary>
    /// 该活动是否开启  0=关闭  1=开放
    /// </summary>
    [PRIVORAAsyncResponse]
    public int openState;

    /// <summary>
    /// 活动开启时间 -- 格式
    /// </summary>
    [PRIVORAAsyncResponse]
    public string startTime;

    /// <summary>
    /// 活动到期时间 -- 格式
    /// </summary>
    [PRIVORAAsyncResponse]
    public string endTime;

    /// <summary>
    /// 活动数据
    /// </summary>
    [PRIVORAAsyncResponse]
    public string awardStartIndex = string.Empty;
}
