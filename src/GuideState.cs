/// <summary>
/// Holds one guide entry: CCTableCol text, view, action, timing, face and voice columns, plus a
/// state field filled from the server reply via CCAsyncResponse.
/// </summary>
public class GuideState : CCAsyncNetEntity
{
    [CCTableCol]
    public string title;//标题
    [CCTableCol]
    public string name;//名称
    [CCTableCol]
    public string context;//描述信息
    [CCTableCol]
    public string boardView;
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
    [CCAsyncResponse]
    public int state;
}
