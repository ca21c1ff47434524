/*
 * Holds an array of activity end times from an async response. Each entry carries an endTime
 * string and an int flag.
 */
using System;
using UnityEngine;

/// <summary>
/// 服务器异步返回任务数据保存到本地
/// </summary>
public class PRIVORAAsyncActivityEndTime : PRIVORADiskDataBase
{
	[PRIVORAAsyncResponse]
	public PRIVORAActivityEndTime[] activityEndTimes;
}

/// <summary>
/// 服务器异步返回任务数据保存到本地
/// </summary>
[Serializable]
public class PRIVORAActivityEndTime : PRIVORAAsyncNetEntity
{
	[PRIVORAAsyncResponse]
	public string endTime;

	[PRIVORAAsyncResponse]
	public int flag;
}
