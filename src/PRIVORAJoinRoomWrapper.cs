/// <summary>
/// Joins a match room through game.matchHandler.joinRoom and copies the returned lineup, cards,
/// coach, match attributes and mode flags into DFCGM.current.PRIVORAPlayerClub. syncToMemory first
/// drops club-battle-only data, then runs the base sync, prepares each card for display, and writes
/// the fields to the club. The teammate lineup and double-row id are copied only for the DoubleRow
/// and CupDoubleRow match types.
/// </summary>
public class PRIVORAJoinRoomWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;
    [PRIVORAAsyncRequest]
    public int roomId;
    [PRIVORAAsyncResponse]
    public PRIVORALineup lineup;
    [PRIVORAAsyncResponse]
    public PRIVORACard[] cards;
    [PRIVORAAsyncResponse]
    public PRIVORACoach rentCoach;
    [PRIVORAAsyncResponse]
    public PRIVORARandomAttrs matchAttrs;
    [PRIVORAAsyncResponse]
    public int[] positionPropIds;
    [PRIVORAAsyncResponse]
    public int noLimitedFire;
    [PRIVORAAsyncResponse]
    public int doubleSettlement;
    /// <summary>
    /// -99 is the starting value here and in the other -99 fields; syncToMemory copies them to the
    /// club without checking for it.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int teamId = -99;
    [PRIVORAAsyncResponse]
    public int speedRace;
    [PRIVORAAsyncResponse]
    public int richMatch;
    [PRIVORAAsyncResponse]
    public int societyBattle;
    [PRIVORAAsyncResponse]
    public int clubBattle;
    [PRIVORAAsyncResponse]
    public PRIVORASocietyBuff[] societyBuffs;
    [PRIVORAAsyncResponse]
    public int continueWin = -99;
    [PRIVORAAsyncResponse]
    public int continueLost = -99;
    [PRIVORAAsyncResponse]
    public int changeBaseMatchMoney = -99;
    [PRIVORAAsyncResponse]
    public int maxBenchCardCount = -99;
    [PRIVORAAsyncResponse]
    public PRIVORAStarCard[] starCards;
    [PRIVORAAsyncResponse]
    public int[] bannedCardIds;
    [PRIVORAAsyncResponse]
    public int curCardShopLevel;
    [PRIVORAAsyncResponse]
    public int maxCardShopLevel;
    [PRIVORAAsyncResponse]
    public PRIVORALineup teamMateLineup;
    [PRIVORAAsyncResponse]
    public int doubleRowRoomId;
    [PRIVORAAsyncResponse]
    public int otherTeamBuff;
    [PRIVORAAsyncResponse]
    public int cityMatchOtherTeamBuff;
    public PRIVORAJoinRoomWrapper()
    {
        route = "game.matchHandler.joinRoom";
    }
    public override void syncToMemory()
    {
        // In a club battle, attributes, buffs and the rented coach are cleared before the base
        // sync. The club then stores a null coach and null society buffs, and keeps its previous
        // matchAttrs, because that assignment is skipped for null.
        if (clubBattle == 1)
        {
            matchAttrs = null;
            societyBuffs = null;
            rentCoach = null;
        }
        base.syncToMemory();

        DFCGM.current.PRIVORAPlayerClub.lineup = lineup;
        // cards must not be null here. Each card recalculates armor, copies newAbilityValue into
        // abilityValue for the team panel, and has its new flag reset before the array is stored.
        for (int i = 0; i < cards.Length; i++)
        {
            var c = cards[i];
            c.calArmor();
            c.abilityValue = c.newAbilityValue;//用于界面战队面板显示
            c.isNew = 0;//重置new状态
        }
        DFCGM.current.PRIVORAPlayerClub.cards = cards;
        // A coach with id 0 or below counts as no coach, so the club stores null. Otherwise the
        // received value is stored, null included.
        if (rentCoach != null && rentCoach.id <= 0)
        {
            DFCGM.current.PRIVORAPlayerClub.rentCoach = null;
        }
        else
        {
            DFCGM.current.PRIVORAPlayerClub.rentCoach = rentCoach;
        }
        if (matchAttrs != null)
        {
            // Uses the cards just stored on the club and the starting ids of the new lineup. It
            // must therefore stay after those assignments, and lineup must be non-null whenever
            // matchAttrs is.
            DFCGM.current.PRIVORAPlayerClub.matchAttrs = DFCGM.current.getPracticeFetters(matchAttrs, lineup.cardStartingIds, DFCGM.current.PRIVORAPlayerClub.cards, DFCGM.current.PRIVORAPlayerClub.fetterOpen);
        }
        DFCGM.current.PRIVORAPlayerClub.matchTeamId = teamId;
        DFCGM.current.PRIVORAPlayerClub.noLimitedFire = noLimitedFire;
        DFCGM.current.PRIVORAPlayerClub.doubleSettlement = doubleSettlement;
        DFCGM.current.PRIVORAPlayerClub.speedRace = speedRace;
        DFCGM.current.PRIVORAPlayerClub.richMatch = richMatch;
        DFCGM.current.PRIVORAPlayerClub.societyBattle = societyBattle;
        DFCGM.current.PRIVORAPlayerClub.setClubBattle(clubBattle);
        DFCGM.current.PRIVORAPlayerClub.societyBuffs = societyBuffs;
        DFCGM.current.PRIVORAPlayerClub.continueWin = continueWin;
        DFCGM.current.PRIVORAPlayerClub.continueLost = continueLost;
        DFCGM.current.PRIVORAPlayerClub.changeBaseMatchMoney = changeBaseMatchMoney;
        DFCGM.current.PRIVORAPlayerClub.maxBenchCardCount = maxBenchCardCount;

        DFCGM.current.PRIVORAPlayerClub.curCardShopLevel = curCardShopLevel;
        DFCGM.current.PRIVORAPlayerClub.maxCardShopLevel = maxCardShopLevel;
        // Other match types keep whatever teammate lineup and double-row team id the club already
        // held.
        if (matchType == PRIVORAGameMatchType.DoubleRow || matchType == PRIVORAGameMatchType.CupDoubleRow)
        {
            DFCGM.current.PRIVORAPlayerClub.teamMateLineup = teamMateLineup;
            DFCGM.current.PRIVORAPlayerClub.doubleRowTeamId = doubleRowRoomId;
        }
        DFCGM.current.PRIVORAPlayerClub.starCards = starCards;
        DFCGM.current.PRIVORAPlayerClub.bannedCardIds = bannedCardIds;
        DFCGM.current.PRIVORAPlayerClub.otherTeamBuff = otherTeamBuff;
        DFCGM.current.PRIVORAPlayerClub.cityMatchOtherTeamBuff = cityMatchOtherTeamBuff;
    }
}
