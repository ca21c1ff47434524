//梦境消息//获取公会排名内的俱乐部（响应）

public class GetSocietyCupMatchRankClubList : SyncToMemoryObject
{
    /// <summary>
    /// Filled with the same CupMatchSocietyClub rows as the club list query. syncToMemory only
    /// calls the base, so nothing is copied into the player's club.
    /// </summary>
    [CCAsyncResponse]
    public CupMatchSocietyClub[] societyCupMatchRankClubs; //俱乐部集合
    [CCAsyncRequest]
    public int matchId; //杯赛Id

    public GetSocietyCupMatchRankClubList()
    {
        route = "game.societyCupMatchHandler.getSocietyCupMatchRankClubList";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
