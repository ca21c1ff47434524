//梦境消息//公会杯赛报名（请求）

public class signupSocietyCupMatch : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int matchId; //杯赛ID
    /// <summary>
    /// The selected club ids go out with the match id. syncToMemory adds nothing to the base call.
    /// </summary>
    [CCAsyncRequest] 
    public int[] ClubIds; //俱乐部ID集合

    public signupSocietyCupMatch()
    {
        route = "game.societyCupMatchHandler.signupSocietyCupMatch";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
