//梦境消息//查询俱乐部列表（响应）

public class GetSocietyCupMatchClubList : SyncToMemoryObject
{
    /// <summary>
    /// Filled by the response. syncToMemory only calls the base, so the array stays on this object.
    /// </summary>
    [CCAsyncResponse]
    public CupMatchSocietyClub[] oppositeSocietyClubs; //俱乐部集合
    [CCAsyncRequest]
    public int matchId; //杯赛Id
    /// <summary>
    /// Left at -99 unless the caller sets it before the request.
    /// </summary>
    [CCAsyncRequest]
    public int oppositeSocietyId = -99; //敌方公司Id
    [CCAsyncRequest]
    public int isScore = -99; //参与竞赛与否标识 0：全部俱乐部，1：已打过或是打过3场，2：未上锁的俱乐部，已打满的也能点击
    [CCAsyncRequest]
    public int oppositeSocietyAreaId = -99; //敌方公会区

    public GetSocietyCupMatchClubList()
    {
        route = "game.societyCupMatchHandler.getSocietyCupMatchClubList";
    }

    //模型同步到游戏存档
    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}

/// <summary>
/// Each int defaults to -99 and each string to empty, so a field the response leaves out can be
/// told from a real 0.
/// </summary>
public class CupMatchSocietyClub : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int id = -99; //俱乐部ID
    [CCAsyncResponse]
    public int areaId = -99; //俱乐部区
    [CCAsyncResponse]
    public int npcId = -99; //npc标识
    [CCAsyncResponse]
    public string name = string.Empty; //俱乐部名字
    [CCAsyncResponse]
    public int level = -99; //等级
    [CCAsyncResponse]
    public int badgeId = -99; //俱乐部徽章ID
    [CCAsyncResponse]
    public int borderId = -99; //当前边框
    [CCAsyncResponse]
    public int strength = -99; //俱乐部力量
    /// <summary>
    /// Under that encoding, 21 is round 2 won and 30 is round 3 lost. The round is value / 10 and
    /// the result is value % 10.
    /// </summary>
    [CCAsyncResponse]
    public int[] singleResult; //3场比赛结果（两位数表示，第一位表示当前轮次，第二位表示胜负0：负，1：胜） 
    [CCAsyncResponse]
    public int singlePoint = -99; //俱乐部积分
    [CCAsyncResponse]
    public SocietyPrivilege societyPrivilegeId; //特权信息
    [CCAsyncResponse]
    public int isRank = -99; //是否显示排名
    [CCAsyncResponse]
    public string clubAreaName = string.Empty; //俱乐部区名称
}
