/// <summary>
/// 拉取阵容数据
/// </summary>
public class PRIVORAArenaClub : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// 对手信息
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORACommonAttribute matchClub;

    /// <summary>
    /// 对手阵容等信息
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyStartTeam matchLineup;

    /// <summary>
    /// 对手上场卡牌信息
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORACard[] matchCards;

    /// <summary>
    /// 对手战术系统卡牌信息
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORALineupItem[] useCoreGamePror;
}

/// <summary>
/// 俱乐部通用属性：排位赛和记录回放处用到
/// </summary>
public class PRIVORACommonAttribute : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// Club fields filled from the async response. The ones with -99 initializers keep -99 until
    /// assigned, while clubName starts at null.
    /// </summary>
    [PRIVORAAsyncResponse]
    public string clubName;
    [PRIVORAAsyncResponse]
    public int clubId = -99;

    /// <summary>
    /// jerseyId, secretaryClothId, secretaryFashionClothId and qualifyScore have no initializer and
    /// start at 0, so 0 here cannot be told apart from an unset value.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int jerseyId;

    [PRIVORAAsyncResponse]
    public int rank = -99;

    [PRIVORAAsyncResponse]
    public int badgeId = -99;

    [PRIVORAAsyncResponse]
    public int coachId = -99;

    [PRIVORAAsyncResponse]
    public int strength = -99;

    [PRIVORAAsyncResponse]
    public int borderId = -99;

    [PRIVORAAsyncResponse]
    public int clubLevel = -99;

    [PRIVORAAsyncResponse]
    public int secretaryClothId;

    [PRIVORAAsyncResponse]
    public int secretaryFashionClothId;

    [PRIVORAAsyncResponse]
    public int vipLevel = -99;

    /// <summary>
    /// Nested response objects such as formationBuff, matchAttrs and the coach fields stay null
    /// until they are filled.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORAFormationBuff formationBuff;

    [PRIVORAAsyncResponse]
    public int clothesState = -99;

    /// <summary>
    /// There are three separate coach slots, chief, assistant and rent, and each holds its own
    /// PRIVORACoach reference.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORACoach chiefCoach;

    [PRIVORAAsyncResponse]
    public PRIVORACoach assistantCoach;

    [PRIVORAAsyncResponse]
    public PRIVORACoach rentCoach;

    [PRIVORAAsyncResponse]
    public PRIVORARandomAttrs matchAttrs;

    /// <summary>
    /// societyBuffs stays null until assigned, so readers must handle both null and an empty array.
    /// </summary>
    [PRIVORAAsyncResponse]
    public PRIVORASocietyBuff[] societyBuffs;

    [PRIVORAAsyncResponse]
    public int qualifyScore;
}

/// <summary>
/// 我的超级联赛、超级联赛对手阵容等信息
/// </summary>
public class PRIVORASuperArenaClub : PRIVORAArenaClub
{
}
