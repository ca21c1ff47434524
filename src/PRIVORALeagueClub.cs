/// <summary>
/// League club data from an async response: identity and display ids, home and guest lineups as
/// PRIVORARankLineUpData, card arrays, and a jersey property that reloads from PRIVORAEntityFactory
/// whenever jerseyId no longer matches the cached jersey.
/// </summary>
public class PRIVORALeagueClub : PRIVORAAsyncNetEntity
{

    [PRIVORAAsyncResponse]
    public int clubId;

    [PRIVORAAsyncResponse]
    public string clubName;

    [PRIVORAAsyncResponse]
    public int jerseyId;

    [PRIVORAAsyncResponse]
    public int bgImageId;

    /// <summary>
    /// badgeId, borderId, highest and clubLevel start at -99, while the other ints start at 0.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int badgeId = -99;

    [PRIVORAAsyncResponse]
    public int societyId;

    [PRIVORAAsyncResponse]
    public string societyName;

    [PRIVORAAsyncResponse]
    public int coachId;

    [PRIVORAAsyncResponse]
    public int secretaryClothId;

    [PRIVORAAsyncResponse]
    public int cupIconId;

    [PRIVORAAsyncResponse]
    public PRIVORACard[] tmpLendCardId;

    [PRIVORAAsyncResponse]
    public PRIVORATotalCards[] tmpTotalCardList;

    [PRIVORAAsyncResponse]
    public PRIVORARankLineUpData lineup;

    [PRIVORAAsyncResponse]
    public PRIVORARankLineUpData lineupGuest;

    [PRIVORAAsyncResponse]
    public PRIVORACard[] arenaCards;

    // 阵容内球员卡片信息
    [PRIVORAAsyncResponse]
    public PRIVORACard[] lineupCards;

    [PRIVORAAsyncResponse]
    public int viewVipLevel;

    [PRIVORAAsyncResponse]
    public int borderId = -99;

    [PRIVORAAsyncResponse]
    public int highest = -99;

    [PRIVORAAsyncResponse]
    public int clubLevel = -99;

    private PRIVORACardJersey jersey_;
    public PRIVORACardJersey jersey
    {
        get
        {
            // Comparing the cached id with jerseyId refreshes the jersey after jerseyId changes,
            // unlike the caches in PRIVORABuff. A jerseyId of 0 is passed to the factory
            // unchanged.
            if (jersey_ == null || jersey_.id != jerseyId)
            {
                jersey_ = PRIVORAEntityFactory.create<PRIVORACardJersey>(jerseyId);
            }
            return jersey_;
        }
    }
}


//赛事
public class PRIVORARankLineUpData : PRIVORAAsyncNetEntity
{
    /// <summary>
    /// Holds the lineup for one side: strength, captain card, formation, starting card ids, coach,
    /// formation buff, and the chosen attack and defense tactics.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int strength;

    [PRIVORAAsyncResponse]
    public int captainCardId;

    [PRIVORAAsyncResponse]
    public int formationId;

    [PRIVORAAsyncResponse]
    public int[] cardStartingIds;

    [PRIVORAAsyncResponse]
    public int coachId;

    [PRIVORAAsyncResponse]
    public PRIVORAFormationBuff tmpFormationBuff;

    [PRIVORAAsyncResponse]
    public PRIVORATacticsAttackType newTacticsAttackId;

    [PRIVORAAsyncResponse]
    public PRIVORATacticsDefenseType newTacticsDefendId;
}
