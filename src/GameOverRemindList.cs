/// <summary>
/// Table row describing the remark, face and voice the assistant plays after a match result.
/// gameResult: 7 win, 6 draw, 5 loss.
/// </summary>
public class GameOverRemindList : BaseTipData
{
    [CCTableCol]
    public int gameResult;
    [CCTableCol]
    public string actionId;
    [CCTableCol]
    public float actionTime;
    [CCTableCol]
    public float waitTime;
    [CCTableCol]
    public int faceId;
    [CCTableCol]
    public string voice;
}
