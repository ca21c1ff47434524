//梦境消息//查看杯赛结果（响应）

public class GetSocietyCupMatchResult : SyncToMemoryObject
{
    /// <summary>
    /// Defaults to empty, so a response with no log leaves a non-null empty string.
    /// </summary>
    [CCAsyncResponse]
    public string ResultLog = string.Empty; //战斗日志
    [CCAsyncRequest]
    public int matchId;//杯赛ID
    /// <summary>
    /// Has the same name and -99 default as CupMatchGuildLog.logId.
    /// </summary>
    [CCAsyncRequest]
    public int logId = -99;//日志记录Id

    public GetSocietyCupMatchResult()
    {
        route = "game.societyCupMatchHandler.getSocietyCupMatchResult";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}

/// <summary>
/// Type of CupMatchGuildLog.myClub and oppositeClub. Id, Name, BadgeId and BorderId are capitalised
/// while npcId, strength and level are not, so code reading them must use these exact spellings.
/// </summary>
public class CupMatchGuildLogClub : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int Id = -99; //id
    [CCAsyncResponse]
    public string Name = string.Empty; //名称	
    [CCAsyncResponse]
    public int npcId = -99; //规模分开	
    [CCAsyncResponse]
    public int BadgeId = -99; //徽命Id
    [CCAsyncResponse]
    public int BorderId = -99; //边框Id	
    [CCAsyncResponse]
    public int strength = -99; //力量	
    [CCAsyncResponse]
    public int level = -99; //等级	
    [CCAsyncResponse]
    public int areaId = -99; //俱乐部区
    [CCAsyncResponse]
    public string clubAreaName = string.Empty; //俱乐部区名称
}
