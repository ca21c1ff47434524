//梦境消息//查询公会杯赛详细信息（请求）

public class getSocietyCupMatchDetailInfo : SyncToMemoryObject
{
    /// <summary>
    /// One array per bracket stage, from 32 down to the final. None of them is written to the save.
    /// </summary>
    [CCAsyncResponse]
    public CupMatchGuildGroup[] societys_32; //32进32组
    [CCAsyncResponse]
    public CupMatchGuildGroup[] societys_16; //16进16组
    [CCAsyncResponse]
    public CupMatchGuildGroup[] societys_8; //8进8组
    [CCAsyncResponse]
    public CupMatchGuildGroup[] societys_4; //4进4组
    [CCAsyncResponse]
    public CupMatchGuildGroup[] societys_2; //半决赛组
    [CCAsyncResponse]
    public CupMatchGuildGroup[] societys_1; //决赛组
    /// <summary>
    /// Defaults to 0, so a response that omits it reads as cannot challenge.
    /// </summary>
    [CCAsyncResponse]
    public int canChallenge; //1：能挑战，0：不能挑战
    [CCAsyncResponse]
    public int societyAreaId; //公会区
    [CCAsyncRequest]
    public int matchId; //杯赛
    /// <summary>
    /// The only field syncToMemory reads.
    /// </summary>
    [CCAsyncResponse]
    public int societyId = -99;

    public getSocietyCupMatchDetailInfo()
    {
        route = "game.societyCupMatchHandler.getSocietyCupMatchDetailInfo";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        //直接从其他页面跳转而来的情况
        if(societyId != -99)
        {
            // base.syncToMemory is not called here, unlike most wrappers. Only societyId reaches
            // the save, and only when it is not -99.
            GM.current.playerClub.societyId = societyId;
        }
    }

}
/// <summary>
/// Entry type of the bracket arrays. Ints other than state default to -99 and strings to empty.
/// </summary>
public class CupMatchGuildGroup : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int state; //1:未竞赛, 2:已竞赛
    [CCAsyncResponse]
    public int societyId = -99; //公会Id
    [CCAsyncResponse]
    public string societyName = string.Empty; //公会名称
    [CCAsyncResponse]
    public int societyAreaId = -99; //公会区
    [CCAsyncResponse]
    public string societyAreaName = string.Empty; //公会区名称
    [CCAsyncResponse]
    public string leaderName = string.Empty; //会长名字
    [CCAsyncResponse]
    public int supportClubId = -99;// 助威的俱乐部ID
}
