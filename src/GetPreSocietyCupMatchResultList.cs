//梦境消息//获取公会预选赛对战记录（响应）

public class GetPreSocietyCupMatchResultList : SyncToMemoryObject
{
    /// <summary>
    /// Filled by the response. syncToMemory adds nothing to the base call, so the list is not
    /// copied into the player's club here.
    /// </summary>
    [CCAsyncResponse]
    public CupMatchLog[] preCupMatchResultList; //预选赛信息
    [CCAsyncRequest]
    public int matchId; //杯赛Id

    public GetPreSocietyCupMatchResultList()
    {
        route = "game.societyCupMatchHandler.getPreSocietyCupMatchResultList";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
