/// <summary>
/// Carries one challenger club read from a response: its name, ranking, club id, badge, border,
/// strength, jersey, coach and npc flag. Each int field starts at ClientConst.INIT_INT_FIELD rather
/// than 0, and clubName starts null. These are the values the fields hold before any response is
/// applied.
/// </summary>
public class PRIVORAQualifyChallengersClub : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// // 球会名
    /// </summary>
    [PRIVORAAsyncResponse]
    public string clubName;

    /// <summary>
    /// 排名
    /// </summary>
    [PRIVORAAsyncResponse]
    public int ranking = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球会ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int clubID = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球衣ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int badgeId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 球 衣领子ID
    /// </summary>
    [PRIVORAAsyncResponse]
    public int borderId = ClientConst.INIT_INT_FIELD;

    /// <summary>
    /// 战力
    /// </summary>
    [PRIVORAAsyncResponse]
    public int strength = ClientConst.INIT_INT_FIELD;

    [PRIVORAAsyncResponse]
    public int jerseyId = ClientConst.INIT_INT_FIELD;

    [PRIVORAAsyncResponse]
    public int coachId = ClientConst.INIT_INT_FIELD;

    [PRIVORAAsyncResponse]
    public int npc = ClientConst.INIT_INT_FIELD;


}
