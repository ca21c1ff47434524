/// <summary>
/// One club of a match ranking. Int fields left at -99 were not sent, so a ranking update keeps
/// the value it had (PRIVORAPlayerClubData.syncPRIVORARankClubInfos).
/// </summary>
public class PRIVORARankClubInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int clubId = -99;
    [PRIVORAAsyncResponse]
    public string name;
    [PRIVORAAsyncResponse]
    public int rank = -99;
    [PRIVORAAsyncResponse]
    public int score = -99;
    [PRIVORAAsyncResponse]
    public int badgeId = -99;
    [PRIVORAAsyncResponse]
    public int borderId = -99;
    [PRIVORAAsyncResponse]
    public int clubLevel = -99;
    [PRIVORAAsyncResponse]
    public int vipLevel = -99;
    [PRIVORAAsyncResponse]
    public int leagueLevel = -99;
    [PRIVORAAsyncResponse]
    public string leagueName;
    /// <summary>
    /// 1 for the opponent of the current round
    /// </summary>
    [PRIVORAAsyncResponse]
    public int isEnemy = -99;
    /// <summary>
    /// 1 when knocked out
    /// </summary>
    [PRIVORAAsyncResponse]
    public int dieOut = -99;
    /// <summary>
    /// 1 for a team of the double-row match
    /// </summary>
    [PRIVORAAsyncResponse]
    public int isTeam = -99;
    /// <summary>
    /// 1 when off line
    /// </summary>
    [PRIVORAAsyncResponse]
    public int offLine = -99;
    [PRIVORAAsyncResponse]
    public int mirrorClubId = -99;
    [PRIVORAAsyncResponse]
    public int tacticianCurrency = -99;
}
