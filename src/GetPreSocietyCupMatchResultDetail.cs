//梦境消息//获取指定预选赛信息（请求）

public class GetPreSocietyCupMatchResultDetail : SyncToMemoryObject
{
    /// <summary>
    /// The detail comes back as one string. syncToMemory only calls the base, so nothing from it is
    /// stored on the player's club here.
    /// </summary>
    [CCAsyncResponse]
    public string preCupMatchDetail; //详细信息
    [CCAsyncRequest]
    public int matchId; //杯赛Id
    [CCAsyncRequest]
    public int resultId; //成绩Id

    public GetPreSocietyCupMatchResultDetail()
    {
        route = "game.societyCupMatchHandler.getPreSocietyCupMatchResultDetail";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
