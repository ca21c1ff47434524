/// <summary>
/// Table row describing the remark, face and voice the assistant plays after a match result.
/// gameResult: 7 win, 6 draw, 5 loss.
/// </summary>
public class GameOverRemindList : BaseTipData
{
    [CCTableCol]
    public int gameResult;
    [CCTableCol]
    public float actionTime;
    [CCTableCol]
    public int faceId;
    [CCTableCol]
    public string voice;
}
