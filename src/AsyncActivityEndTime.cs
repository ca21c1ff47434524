/*
 * Holds saved per-activity records, each with an end time string and a flag that ActivityItem
 * reads, where 1 hides an item's red point.
 */
using System;

/// <summary>
/// 1 保存活动id和时间
/// 2 用于显示最新活动
/// </summary>
public class AsyncActivityEndTime : DiskDataBase
{
    [CCAsyncResponse]
    public ActivityEndTime[] activityEndTimes;
}

[Serializable]
public class ActivityEndTime : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string endTime;

    [CCAsyncResponse]
    public int flag;
}
