//梦境消息//查询所有杯赛信息（响应）
using System;

public class GetAllCupMatchInfo : SyncToMemoryObject
{
    [CCAsyncResponse]
    public CupMatchInfo[] allMatchBaseInfo; //杯赛信息
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time; //服务器当前时间

    public GetAllCupMatchInfo()
    {
        route = "game.cupMatchHandler.getAllCupMatchInfo";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Copied only when it differs from CCObj.default_time, so a response without a time keeps
        // the saved one.
        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
    }

}
