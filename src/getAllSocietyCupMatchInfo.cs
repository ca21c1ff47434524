//梦境消息//查询所有公会杯赛信息（响应）
using System;

public class getAllSocietyCupMatchInfo : SyncToMemoryObject
{
    [CCAsyncResponse]
    public CupMatchInfo[] allMatchBaseInfo; //杯赛信息
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time; //服务器当前时间

    public getAllSocietyCupMatchInfo()
    {
        route = "game.societyCupMatchHandler.getAllSocietyCupMatchInfo";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
        // Same guard and target field as GetAllCupMatchInfo. getSocietyCupMatchInfo writes this
        // field too, without the guard.
        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
    }

}
