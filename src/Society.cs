/// <summary>
/// Full guild record: members, pending applications, logs, tasks, wealth and league standing.
/// </summary>
public class Society : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public string name;//公会名称

    [CCAsyncResponse]
    public int societyMoney;//公会资金

    [CCAsyncResponse]
    public int supportClubId;//支持球队ID

    [CCAsyncResponse]
    public string declaration;//公会宣言

    /// <summary>
    /// 0 not applied, 1 applied, 2 or more may apply.
    /// </summary>
    [CCAsyncResponse]
    public int applyState;//申请状态 0未申请 1已申请 >=2可以申请

	[CCAsyncResponse]
	public SocietyClub[] clubs;   //          公会球队列表
	[CCAsyncResponse]
	public ApplySocietyInfo[] applyInfos;   //          球队申请公会信息
    /// <summary>
    /// Each entry pairs a time with its text.
    /// </summary>
    [CCAsyncResponse]
    public string[] societyLogs;//公会日志 - time:内容
    [CCAsyncResponse]
    public int leaguePoints;
    [CCAsyncResponse]
    public int leagueClubsPoints;
    [CCAsyncResponse]
    public int reputationPoints;

	[CCAsyncResponse]
	public int winGoals;   //          胜利进球数
	[CCAsyncResponse]
	public int loseGoals;   //          失败进球数
	[CCAsyncResponse]
	public SocietyTask[] societyTasks;   //          公会活动信息
	[CCAsyncResponse]
	public int societyRank;   //          公会排名
	[CCAsyncResponse]
	public int champion;   //          赛季冠军次数
	[CCAsyncResponse]
	public Item[] items;   //          公会财富
    [CCAsyncResponse]
    public int societyExp;//公会经验
    /// <summary>
    /// Fields starting at -99 tell an absent value apart from a real zero.
    /// </summary>
    [CCAsyncResponse]
    public int curPlayersCount = -99;//当前人数

    [CCAsyncResponse]
    public int maxPlayersCount = -99;//最大人数

    [CCAsyncResponse]
    public int isApproval = -99;// 0不需要 1需要

    [CCAsyncResponse]
    public int state = -99;// 0不需要 1需要

    [CCAsyncResponse]
    public int isRecommend = -99;// 0不需要 1需要

    [CCAsyncResponse]
    public string qqGroup = string.Empty;//公会 QQ
    public Society() {}
}
