//梦境消息//查询公会杯赛信息（响应）

public class getSocietyCupMatchInfo : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int preCupMatchBuyTimes = -99;//已经支付次数
    [CCAsyncResponse]
    public int preCupMatchTimes = -99;//可以打北极星杯次数
    /// <summary>
    /// When present, it also supplies the server time that syncToMemory stores.
    /// </summary>
    [CCAsyncResponse]
    public CupMatchSetting cupMatchSetting; //监听预留字段setting
    [CCAsyncRequest] 
    public int matchId;//杯赛ID 
    [CCAsyncResponse]
    public SingInfo signInfo; //报名信息

    public getSocietyCupMatchInfo()
    {
        route = "game.societyCupMatchHandler.getSocietyCupMatchInfo";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
        //杯赛配置信息
        if (cupMatchSetting != null)
        {
            GM.current.playerClub.cupMatchSetting = cupMatchSetting;
            // Unlike the getAll wrappers, this time is copied with no default_time check, so
            // whatever the setting carries overwrites the saved server time.
            GM.current.playerClub.serverCurrentTime = cupMatchSetting.serverCurrentTime;
        }
        // Counts follow the same -99 skip rule as getCupMatchInfo, and write the same playerClub
        // fields.
        if (preCupMatchBuyTimes!=-99) {
            GM.current.playerClub.preCupMatchBuyTimes = preCupMatchBuyTimes;
        }
		if(preCupMatchTimes!=-99){
			GM.current.playerClub.preCupMatchTimes = preCupMatchTimes;
		}

        // A null signInfo keeps the previously saved one.
        if (signInfo!=null) {
            GM.current.playerClub.signInfo=signInfo;
        }
    }


}

/// <summary>
/// Type of signInfo above. itemRequires is one ItemGroup, while requires and requiresItem are
/// arrays of CupMatchConditionsInfo.
/// </summary>
public class SingInfo : CCAsyncNetEntity  {
    
    [CCAsyncResponse]
    public int signed = -99; //是否本会报名
    [CCAsyncResponse]
    public ItemGroup itemRequires; //需要的道具ID
    [CCAsyncResponse]
    public CupMatchConditionsInfo[] requires; //需要的条件
    [CCAsyncResponse]
    public CupMatchConditionsInfo[] requiresItem; //需要的道具数量
    /// <summary>
    /// Starts at -99, so a missing limit can be told from a real one.
    /// </summary>
    [CCAsyncResponse]
    public int maxClubId = -99; //可报名俱乐部数量

}
