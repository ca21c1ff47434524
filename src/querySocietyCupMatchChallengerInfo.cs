//梦境消息//查询对战信息（响应）

public class QuerySocietyCupMatchChallengerInfo : SyncToMemoryObject
{
    /// <summary>
    /// The response holds lineups and cards for both sides. The class has no syncToMemory override,
    /// so whatever the base does is all that happens.
    /// </summary>
    [CCAsyncResponse]
    public CommonAttribute commonAttribute; //球员属性
    [CCAsyncResponse]
    public TotalCards[] tmpTotalCardList; //卡片
    [CCAsyncResponse]
    public RankLineUpData lineup; //我方阵容
    [CCAsyncResponse]
    public RankLineUpData lineupGuest; //敌方阵容
    [CCAsyncResponse]
    public Card[] lineupGuestCards; //敌方卡片信息
    [CCAsyncResponse]
    public Card[] lineupCards; //我方卡片信息
    [CCAsyncRequest]
    public int otherClubAreaID; //其他俱乐部区
    [CCAsyncRequest]
    public int otherClubID; //其他俱乐部Id
    /// <summary>
    /// The request sends npc as an int flag and homeoraway as 1 or 2.
    /// </summary>
    [CCAsyncRequest]
    public int npc; //是否npc	 npc 1 玩家 0
    [CCAsyncRequest]
    public int homeoraway; //主客场 1主2 客
    [CCAsyncRequest]
    public int matchId; //杯赛Id

    public QuerySocietyCupMatchChallengerInfo()
    {
        route = "game.societyCupMatchHandler.querySocietyCupMatchChallengerInfo";
    }

}
