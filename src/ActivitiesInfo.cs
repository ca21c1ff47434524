/// <summary>
/// Server reply describing one activity and whether it is open.
/// </summary>
public class ActivitiesInfo : CCAsyncNetEntity
{
    /// <summary>
    /// 活动类型 
    /// </summary>
    [CCAsyncResponse]
    public ActiveType type;

    /// <summary>
    /// 该活动是否开启  0=关闭  1=开放
    /// </summary>
    [CCAsyncResponse]
    public int openState;

    /// <summary>
    /// 活动开启时间 -- 格式
    /// </summary>
    [CCAsyncResponse]
    public string startTime;

    /// <summary>
    /// 活动数据
    /// </summary>
    [CCAsyncResponse]
    public string awardStartIndex = string.Empty;
}
