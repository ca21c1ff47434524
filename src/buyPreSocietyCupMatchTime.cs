//梦境消息//购买公会预选赛次数（请求）

public class buyPreSocietyCupMatchTime: SyncToMemoryObject
{
    /// <summary>
    /// Only the match id is sent, to the society handler. syncToMemory adds nothing to the base
    /// call.
    /// </summary>
    [CCAsyncRequest]
    public int matchId; //杯赛Id

    public buyPreSocietyCupMatchTime()
    {
        route = "game.societyCupMatchHandler.buyPreSocietyCupMatchTime";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
