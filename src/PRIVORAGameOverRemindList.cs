/// <summary>
/// Table row linking a match type and a game result to an action with its timing, a face id and a
/// voice entry.
/// </summary>
public class PRIVORAGameOverRemindList : PRIVORABaseTipData
{
    [PRIVORATableCol]
    public PRIVORAMatchType matchType;
    [PRIVORATableCol]
    public int gameResult;
    [PRIVORATableCol]
    public string actionId;
    [PRIVORATableCol]
    public float actionTime;
    [PRIVORATableCol]
    public float waitTime;
    [PRIVORATableCol]
    public int faceId;
    [PRIVORATableCol]
    public string voice;
}
