/// <summary>
/// 限时活动大厅
/// </summary>
public class PRIVORAAsyncActivityShowTabs : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public string startTime;

    /// <summary>
    /// 活动结束时间
    /// </summary>
    [PRIVORAAsyncResponse]
    public string endTime;

    /// <summary>
    /// 活动表头资源
    /// </summary>
    [PRIVORAAsyncResponse]
    public int resId;

    /// <summary>
    /// 活动名称
    /// </summary>
    [PRIVORAAsyncResponse]
    public string name;

    /// <summary>
    /// 活动内容
    /// </summary>
    [PRIVORAAsyncResponse]
    public string memo;
}

/// <summary>
/// 活动进度
/// </summary>
public class PRIVORAAsyncActivityShow : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 活动Id
    /// </summary>
    [PRIVORAAsyncResponse]
    public int activityId;

    /// <summary>
    /// 活动进度
    /// </summary>
    [PRIVORAAsyncResponse]
    public int progress;
    
    /// <summary>
    /// 数据总量
    /// </summary>
    [PRIVORAAsyncResponse]
    public int totalProgress;

    private PRIVORAAsyncActivityShowTabs asyncActivityShowTabs_;
    /// <summary>
    /// 活动大厅表内容
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORAAsyncActivityShowTabs activityShowTabs
    {
        get
        {
            // The tab row is built from activityId on the first read and then kept. A later change
            // to activityId does not rebuild it.
            if(asyncActivityShowTabs_ == null)
            {
                asyncActivityShowTabs_ = PRIVORAEntityFactory.create<PRIVORAAsyncActivityShowTabs>(activityId);
            }
            return asyncActivityShowTabs_;
        }
    }
}
