//梦境消息//获取公会匹配数据（响应）

public class GetSocietyCupMatchReadyInfo : SyncToMemoryObject
{
    /// <summary>
    /// Every scalar here starts at -99, a value outside the documented states, so a field the
    /// response omits stays recognisable.
    /// </summary>
    [CCAsyncResponse]
    public int mySocietyRank = -99; //公会排名
    [CCAsyncResponse]
    public int mySocietyLeaguePoints = -99; //公会积分
    [CCAsyncResponse]
    public string myServer = string.Empty; //公会区
    [CCAsyncResponse]
    public int battleNum = -99; //对战进度
    [CCAsyncResponse]
    public int totalBattleNum = -99; //对战总数
    /// <summary>
    /// -1, 0 and 1 are the real states, and -99 means the response did not send the value.
    /// </summary>
    [CCAsyncResponse]
    public int isWin = -99; //胜败状态 -1:为未对战，0：失败，1：胜利
    [CCAsyncResponse]
    public int isEnter = -99; //是否可以进入 0：不可以，1：可以
    [CCAsyncResponse]
    public int[] myResult; //我方战绩
    [CCAsyncResponse]
    public MatchSociety oppositeSociety; //对方公会信息
    [CCAsyncRequest]
    public int matchId; //杯赛Id

    public GetSocietyCupMatchReadyInfo()
    {
        route = "game.societyCupMatchHandler.getSocietyCupMatchReadyInfo";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
