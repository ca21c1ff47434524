/*
 * Holds a team lineup: the starting card ids, formation, coach, set-piece takers and tactics ids.
 * Many of these fields are tagged for request, response and table mapping. The readers resolve ids
 * lazily. cardStarting turns each starting id into a card data object whose attributes come from
 * the formation at that slot, while formation, tactics and the scope lists are built through the
 * entity factory and cached. Subclasses change only where cards are looked up, by overriding
 * getCardBaseById. The card data cache is cleared only by assigning cardStartingIds or calling
 * resetCardData.
 */
using System.Linq;

public class PRIVORALineup : PRIVORADiskDataBase
{
    private int[] cardStartingIds_;

    /// <summary>
    /// 1,5,8,9
    /// </summary>
    [PRIVORAAsyncRequest, PRIVORAAsyncResponse]
    public PRIVORATacticsAttackType newTacticsAttackId;

    [PRIVORAAsyncRequest, PRIVORAAsyncResponse]
    public PRIVORATacticsDefenseType newTacticsDefendId;
    public int isCoachTacticChanging;
    public PRIVORATacticsDefenseType newSettingTacticsDefendId;

    /// <summary>
    /// The cards of the lineup on the match service, by position.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, Card> positionCard = new System.Collections.Generic.Dictionary<int, Card>();


    /// <summary>
    /// start 11 cards
    /// </summary>
    [PRIVORAAsyncResponse, PRIVORATableCol, PRIVORAAsyncRequest]
    public int[] cardStartingIds
    {
        get
        {
            return cardStartingIds_;
        }
        set
        {
            // Clearing cardStarting_ here makes the next read of cardStarting rebuild from the new
            // ids instead of returning card data built for the old ones.
            cardStartingIds_ = value; cardStarting_ = null;
        }
    }


    /// <summary>
    /// Drops the cached card data so cardStarting rebuilds it on the next read; call this after
    /// formationId changes or the looked-up cards change, since neither clears the cache on its
    /// own.
    /// </summary>
    public void resetCardData()
    {
        cardStarting_ = null;
    }
    protected PRIVORACardData[] cardStarting_;

    /// <summary>
    /// Finds a card by id in the player club's cards, and FirstOrDefault yields null when none
    /// matches. Subclasses override this to search other card lists.
    /// </summary>
    protected virtual PRIVORACardBase getCardBaseById(int id)
    {
        return DFCGM.current.PRIVORAPlayerClub.cards.FirstOrDefault(a => a.id == id);
    }

    public virtual PRIVORACardData[] cardStarting
    {
        get
        {
            if (cardStarting_ == null)
            {
                // Builds one entry per starting id, in the same order. cardStartingIds must
                // already be set, because reading Length on null throws.
                cardStarting_ = new PRIVORACardData[cardStartingIds.Length];
                for (int i = 0; i < cardStartingIds.Length; ++i)
                {
                    var card = getCardBaseById(cardStartingIds[i]);
                    cardStarting_[i] = PRIVORACardData.create(card);
                    cardStarting_[i].abilityValue = 0;
                    //当前body中不支持formation属性，动态获取
                    for (int j = 0; j < PRIVORACardBase.AttributeNames.Length; ++j)
                    {
                        // Each attribute is read for slot i of the formation, so the order of
                        // cardStartingIds decides which slot a card's values come from: with ids
                        // {9, 5}, card 9 is read at slot 0 and card 5 at slot 1.
                        cardStarting_[i].setValue(PRIVORACardBase.AttributeNames[j], card.getAttributeByFormation(PRIVORACardBase.AttributeNames[j], formation, i));
                    }
                }
            }
            return cardStarting_;
        }
    }

    /// <summary>
    /// The starting player whose card has this id, or null when that card is not in the starting
    /// ids.
    /// </summary>
    public PRIVORALineupPlayer GetLineupPlayerById(int id)
    {
        // Only ids in the starting list count. Each call makes a new player object holding
        // whatever getCardBaseById returns, which can be null if no card has that id.
        if (System.Array.IndexOf(cardStartingIds, id) < 0)
        {
            return null;
        }
        return new PRIVORALineupPlayer { card = getCardBaseById(id) };
    }

    public int getTotalAbillity()
    {
        // Returns 0 whatever the cards are and does not call the overload below.
        return 0;
    }
    int getTotalAbillity(PRIVORACardData[] cards)
    {
        // Sums abilityValue over the given cards and casts the total to int once, so any fraction
        // is dropped only at the end; an empty array gives 0.
        return (int)cards.Select(a => a.abilityValue).Sum();
    }

    /// <summary>
    /// 阵型ID
    /// </summary>
    [PRIVORAAsyncResponse, PRIVORATableCol, PRIVORAAsyncRequest]
    public int formationId;

    PRIVORAFormation formation_;

    [PRIVORAIgnore]
    public PRIVORAFormation formation
    {
        get
        {
            // The formation is rebuilt when none is cached or formationId no longer matches it,
            // but cardStarting keeps its old data until resetCardData is called.
            if (formation_ == null || formation_.id != formationId) formation_ = PRIVORAEntityFactory.create<PRIVORAFormation>(formationId);
            return formation_;
        }
    }

    PRIVORADefenseScope[] defenseScopes_;
    [PRIVORAIgnore]
    public PRIVORADefenseScope[] defenseScopes
    {
        get
        {
            // Built from the source on the first read, then kept for the life of this lineup.
            if (defenseScopes_ == null) defenseScopes_ = PRIVORAEntityFactory.createBySource<PRIVORADefenseScope>();
            return defenseScopes_;
        }
    }

    PRIVORAAttackScope[] attackScopes_;
    [PRIVORAIgnore]
    public PRIVORAAttackScope[] attackScopes
    {
        get
        {
            // Built from the source on the first read, then kept for the life of this lineup.
            if (attackScopes_ == null) attackScopes_ = PRIVORAEntityFactory.createBySource<PRIVORAAttackScope>();
            return attackScopes_;
        }
    }

    /// <summary>
    /// 教练ID
    /// </summary>
    [PRIVORAAsyncResponse, PRIVORATableCol, PRIVORAAsyncRequest]
    public int coachId;

    /// <summary>
    /// 1
    /// </summary>
    [PRIVORAAsyncRequest, PRIVORAAsyncResponse, PRIVORATableCol]
    public int captainCardId;

    /// <summary>
    /// 9,8,5
    /// </summary>
    [PRIVORAAsyncRequest, PRIVORAAsyncResponse, PRIVORATableCol]
    public int penaltyKickCardId;

    /// <summary>
    /// 11,10,6,7
    /// </summary>
    [PRIVORAAsyncRequest, PRIVORAAsyncResponse, PRIVORATableCol]
    public int freeKickCardId;

    /// <summary>
    /// 6,7
    /// </summary>
    [PRIVORAAsyncRequest, PRIVORAAsyncResponse, PRIVORATableCol]
    public int rightCornerKickCardId;

    /// <summary>
    /// 6,7
    /// </summary>
    [PRIVORAAsyncResponse, PRIVORATableCol, PRIVORAAsyncRequest]
    public int leftCornerKickCardId;

    /// <summary>
    /// 6,7
    /// </summary>
    [PRIVORAAsyncRequest, PRIVORAAsyncResponse, PRIVORATableCol]
    public int rightLineThrowCardId;

    /// <summary>
    /// 6,7
    /// </summary>
    [PRIVORAAsyncResponse, PRIVORATableCol, PRIVORAAsyncRequest]
    public int leftLineThrowCardId;

    /// <summary>
    /// 球队力量值
    /// </summary>
    [PRIVORAAsyncRequest, PRIVORAAsyncResponse]
    public int strength;

    /// <summary>
    /// 1,5
    /// </summary>
    [PRIVORAAsyncResponse, PRIVORAAsyncRequest, PRIVORATableCol]
    public int tacticsAttackId;

    PRIVORATactics tacticsAttack_;
    [PRIVORAIgnore]
    public PRIVORATactics tacticsAttack
    {
        get
        {
            // Reloads when the cached id differs from tacticsAttackId. The entity created has the
            // id tacticsAttackId holds.
            if (tacticsAttack_ == null || tacticsAttack_.id != tacticsAttackId) tacticsAttack_ = PRIVORAEntityFactory.create<PRIVORATactics>(tacticsAttackId);
            return tacticsAttack_;
        }
    }

    /// <summary>
    /// 52,56,57
    /// </summary>
    [PRIVORAAsyncResponse, PRIVORATableCol, PRIVORAAsyncRequest]
    public int tacticsDefendId;

    PRIVORATactics tacticsDefend_;
    [PRIVORAIgnore]
    public PRIVORATactics tacticsDefend
    {
        get
        {
            // Reloads when the cached id differs from tacticsDefendId. The entity created has the
            // id tacticsDefendId holds.
            if (tacticsDefend_ == null || tacticsDefend_.id != tacticsDefendId) tacticsDefend_ = PRIVORAEntityFactory.create<PRIVORATactics>(tacticsDefendId);
            return tacticsDefend_;
        }
    }

}
