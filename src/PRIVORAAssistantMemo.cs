/// <summary>
/// 助理状态对应状态文本以及表情
/// </summary>
public class PRIVORAAssistantMemo : PRIVORATableEnity
{
    /// <summary>
    /// 我的助理id:status(状态)|mood（心情）|countdown（倒计时）|upgrade（升级）|explorationend（探索开始）|explorationing（探索中）|explorationend（探索结束）|createname（自行命名）|goout（出战）
    /// </summary>
    [PRIVORATableCol]
    public int type;

    /// <summary>
    /// 动作：AnimationName
    /// </summary>
    [PRIVORATableCol]
    public string action;

    /// <summary>
    /// 描
    /// </summary>
    [PRIVORATableCol]
    public string memo;

    /// <summary>
    /// 动作时间
    /// </summary>
    [PRIVORATableCol]
    public float actionTime;

    /// <summary>
    /// 动作等待时间
    /// </summary>
    [PRIVORATableCol]
    public float waitTime;

    /// <summary>
    /// 表情壮态
    /// </summary>
    [PRIVORATableCol]
    public int faceId;
}
