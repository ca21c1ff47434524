/// <summary>
/// Posts one award chat entry to the server. PRIVORATurntableAwardInfo is marked both request and
/// response, so the same type built here for sending also fills the lists read by
/// PRIVORAGetTurntableChatInfo.
/// </summary>
public class PRIVORASendTurntableChatInfo : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORATurntableAwardInfo chatInfo;

    public PRIVORASendTurntableChatInfo()
    {
        route = "game.festivalHandler.sendTurntableChatInfo";
    }
}

public class PRIVORATurntableAwardInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public string name;

    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int clubId;

    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public int clubAreaId;

    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public PRIVORATrintableType type;

    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public string chatInfo;

    /// <summary>
    /// Held as an int rather than a bool.
    /// </summary>
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int isWorld;

    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int activityId;

    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public PRIVORAItemGroup itemGroup;
}
