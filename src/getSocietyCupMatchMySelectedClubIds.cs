//梦境消息//查询公会选择指定俱乐部（响应）

public class getSocietyCupMatchMySelectedClubIds : SyncToMemoryObject
{
    /// <summary>
    /// Filled by the response. syncToMemory only calls the base, so the ids stay on this object.
    /// </summary>
    [CCAsyncResponse]
    public int[] ClubIds; //选择的俱乐部ID数组
    [CCAsyncRequest]
    public int matchId; //杯赛ID
    [CCAsyncRequest]
    public int societyId = -99; //公会ID

    public getSocietyCupMatchMySelectedClubIds()
    {
        route = "game.societyCupMatchHandler.getSocietyCupMatchMySelectedClubIds";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
