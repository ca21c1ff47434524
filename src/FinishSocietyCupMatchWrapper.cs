//梦境消息//完成公会杯赛（响应）

public class FinishSocietyCupMatchWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int ourGoal; //己方进球数
    [CCAsyncRequest]
    public int enemyGoal; //对方进球数	
    [CCAsyncRequest]
    public int insertId; //插入Id
    /// <summary>
    /// our and their carry neither CCAsyncRequest nor CCAsyncResponse, unlike the goal, log and id
    /// fields around them.
    /// </summary>
    public MatchData our; //主队比赛数据	
    public MatchData their; //客队比赛数据	
    [CCAsyncRequest]
    public string ResultLog; //结果log	
    [CCAsyncRequest]
    public int matchId; //杯赛Id
    /// <summary>
    /// -99 is the marker other wrappers test before copying a response value; here nothing reads it
    /// in syncToMemory.
    /// </summary>
    [CCAsyncResponse]
    public int beforeScore = -99; //变化前积分
    [CCAsyncResponse]
    public int afterScore = -99; //变化后积分

    public FinishSocietyCupMatchWrapper()
    {
        route = "game.societyCupMatchHandler.finishSocietyCupMatch";
        // Both sides get empty MatchData so they are non-null before being filled.
        our = new MatchData();
        their = new MatchData();
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
/// <summary>
/// The base constructor runs first, so route is overwritten with the supplement handler and the
/// base's two MatchData objects are replaced by fresh ones.
/// </summary>
public class SupplementFinishSocietyCupMatchWrapper : FinishSocietyCupMatchWrapper
{
    public SupplementFinishSocietyCupMatchWrapper()
    {
        route = "game.societyCupMatchHandler.supplementFinishSocietyCupMatch";
        our = new MatchData();
        their = new MatchData();
    }
}
