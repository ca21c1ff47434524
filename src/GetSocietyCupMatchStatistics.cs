//梦境消息//查看公会杯赛统计数据（响应）

public class GetSocietyCupMatchStatistics : SyncToMemoryObject
{
    /// <summary>
    /// Filled by the response. syncToMemory only calls the base, so the array is not copied into
    /// the save here.
    /// </summary>
    [CCAsyncResponse]
    public ClubStatisticsData[] clubStatisticsData; //统计数据集合
    [CCAsyncRequest]
    public int matchId; //杯赛Id

    public GetSocietyCupMatchStatistics()
    {
        route = "game.societyCupMatchHandler.getSocietyCupMatchStatistics";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
