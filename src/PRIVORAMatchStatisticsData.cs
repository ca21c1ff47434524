using System;

/// <summary>
/// 比赛统计记录类
/// </summary>
[Serializable]
public sealed class PRIVORAMatchStatisticsData : PRIVORAEnity
{
	/// <summary>
	/// Per-player match counts; success counts sit beside their totals so rates can be worked out.
	/// </summary>
	public int passCount;
	public int passSucceedCount;

	/// <summary>
	/// 对抗总数
	/// </summary>
	public int rivalryCount;

	/// <summary>
	/// 对抗胜场
	/// </summary>
	public int rivalrySucceedCount;

	/// <summary>
	/// 触球数
	/// </summary>
	public int touchCount;

	/// <summary>
	/// 犯规数
	/// </summary>
	public int foulCount;

	/// <summary>
	/// 助攻数
	/// </summary>
	public int assistCount;


	public int shootCount;
	public int shootOnTargetCount;
	public int goalCount;
	public int breakCount;
	public int breakSucceedCount;
	public int interceptCount;
	
	/// <summary>
	/// 总跑动距离
	/// </summary>
	public float totalMovingDistance;
}
