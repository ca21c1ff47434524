using System;

/// <summary>
/// 替补球员数据
/// </summary>
[Serializable]
public class PRIVORABenchBallerData : PRIVORAEnity
{
    /// <summary>
    /// 比赛统计
    /// </summary>
    public PRIVORAMatchStatisticsData matchData;
    /// <summary>
    /// 体力值
    /// </summary>
    public float hpValue;
}
