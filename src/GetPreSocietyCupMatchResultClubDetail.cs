//梦境消息//获取俱乐部明细（请求）

public class GetPreSocietyCupMatchResultClubDetail : SyncToMemoryObject
{
    /// <summary>
    /// syncToMemory below has an empty body and does not call the base, so this response is written
    /// nowhere in the save and stays only on this object.
    /// </summary>
    [CCAsyncResponse]
    public CupMatchClubInfo preCupMatchClubDetail;
    [CCAsyncRequest]
    public int matchId; //杯赛Id
    [CCAsyncRequest]
    public int resultId; //成绩Id
    [CCAsyncRequest]
    public int otherNpcId; //对方npc标识
    [CCAsyncRequest]
    public int otherClubId; //俱乐部Id
    [CCAsyncRequest]
    public int otherClubAreaId; //俱乐部区
    public GetPreSocietyCupMatchResultClubDetail()
    {
        route = "game.societyCupMatchHandler.getPreSocietyCupMatchResultClubDetail";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
    }

}
