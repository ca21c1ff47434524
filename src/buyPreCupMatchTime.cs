//梦境消息//购买预选赛次数（请求）

public class buyPreCupMatchTime : SyncToMemoryObject
{
    /// <summary>
    /// Only the match id is sent. syncToMemory adds nothing to the base call.
    /// </summary>
    [CCAsyncRequest]
    public int matchId; //杯赛Id

    public buyPreCupMatchTime()
    {
        route = "game.cupMatchHandler.buyPreCupMatchTime";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
