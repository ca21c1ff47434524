//梦境消息//查询俱乐部列表（响应）

public class getPreCupMatchChallengers : SyncToMemoryObject
{
    /// <summary>
    /// Stored on the player's club as cupMatchClub. matchingFlag, rankPos and requires are never
    /// copied and stay on this object.
    /// </summary>
    [CCAsyncResponse]
    public CupMatchClub[] preCupMatchChallengersList; //匹配的俱乐部列表
    [CCAsyncResponse]
    public int matchingFlag = -99; //匹配状态标识
    [CCAsyncResponse]
    public CupMatchConditions retChallenge; //当前 挑战条件
    [CCAsyncResponse]
    public int rankPos = -99; //排名
    [CCAsyncResponse]
    public CupMatchConditionsInfo[] requires; //需要的条件
    [CCAsyncResponse]
    public int[] preCupMatchResult; //预选赛成绩
    [CCAsyncRequest]
    public int matchId; //杯赛ID

    public getPreCupMatchChallengers()
    {
        route = "game.cupMatchHandler.getPreCupMatchChallengers";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
        //匹配的俱乐部列表
        if (preCupMatchChallengersList != null)
        {
            GM.current.playerClub.cupMatchClub = preCupMatchChallengersList;
        }
        //当前 挑战条件
        if (retChallenge!=null) {
            GM.current.playerClub.retChallenge=retChallenge;
        }
        //预选赛成绩
        if (preCupMatchResult!=null) {
            GM.current.playerClub.preCupMatchResult=preCupMatchResult;
        }
    }

}
