//梦境消息//查询杯赛信息（响应）

public class getCupMatchInfo : SyncToMemoryObject
{
    /// <summary>
    /// Both counts start at -99, so syncToMemory can tell a missing count from a real 0.
    /// </summary>
    [CCAsyncResponse]
    public int preCupMatchBuyTimes = -99;//已经支付次数
    [CCAsyncResponse]
    public int preCupMatchTimes = -99;//可以打北极星杯次数
    [CCAsyncResponse]
    public CupMatchSetting cupMatchSetting; //监听预留字段setting
    [CCAsyncRequest] 
    public int matchId;//杯赛ID 
    public getCupMatchInfo()
    {
        route = "game.cupMatchHandler.getCupMatchInfo";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
        //杯赛配置信息
        if (cupMatchSetting != null)
        {
            GM.current.playerClub.cupMatchSetting = cupMatchSetting;
        }
        // A 0 from the server is copied, since only -99 is skipped.
        if (preCupMatchBuyTimes!=-99) {
            GM.current.playerClub.preCupMatchBuyTimes = preCupMatchBuyTimes;
        }
        if(preCupMatchTimes!=-99){
            GM.current.playerClub.preCupMatchTimes = preCupMatchTimes;
        }
    }


}
