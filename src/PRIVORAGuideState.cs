/// <summary>
/// A guide step row whose table columns give its text, action, timings and voice, while state comes
/// only from the server reply.
/// </summary>
public class PRIVORAGuideState : PRIVORAAsyncNetEntity
{
    [PRIVORATableCol]
    public string name;//名称
    [PRIVORATableCol]
    public string context;//描述信息
    [PRIVORATableCol]
    public string actionId;
    [PRIVORATableCol]
    public float actionTime;
    [PRIVORATableCol]
    public float waitTime;
    [PRIVORATableCol]
    public string voice;
    [PRIVORAAsyncResponse]
    public int state;
}
