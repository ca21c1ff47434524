/*
 * Novice-mode match setup read from a table: the player's lineup, an enemy lineup with names, a
 * tactics currency value and cards offered for purchase. The semicolon-separated strings are
 * parsed on first access and cached once the result is not null. The team properties are
 * re-created from their ids on every read. getSelfAllcard and getEnemyAllcard build card lists
 * from each team's starting ids, copying each card and giving it an empty lineup item from the
 * current player club. The self list also adds cards depending on which guide steps the club has
 * passed. DFCNPCTeamNovice and DFCNPCTeamFetter look up card bases in the club's NPC cards.
 */
using System;
using System.Linq;


public class PRIVORANoviceData : PRIVORAAsyncNetEntity
{
    [PRIVORATableCol] public int id;
    [PRIVORATableCol] public int tacticsCurrency;
    [PRIVORATableCol] public string buyCardIds;

    [PRIVORATableCol] public int lineupId;
    [PRIVORATableCol] public int enemyLineupId;
    [PRIVORATableCol] public string enemyLineupName;


    [PRIVORAIgnore]
    public string[] enemyLineupNames
    {
        get
        {
            // Parsing happens only while the cache is null and the source is neither empty nor
            // "0". Otherwise the cached array, or null, is returned.
            if (enemyLineupNames_ == null && enemyLineupName != ""&& enemyLineupName!="0")
            {
                var names = enemyLineupName.Split(new char[] { ';' });
                int count = names.Length;
                if (names[count - 1] != "")
                {
                    count = names.Length;
                }
                enemyLineupNames_ = new string[count];
                for (int i = 0; i < count; i++)
                {
                    enemyLineupNames_[i] = names[i];
                 }
            }
            return enemyLineupNames_;
        }
    }

    private string[] enemyLineupNames_;

    //已购球员
    [PRIVORAIgnore]
    public DFCbuyCardInfo[] buyCards
    {
        get
        {
            // Uses the same guard as enemyLineupNames, so an empty or "0" buyCardIds leaves
            // buyCards null.
            if (buyCards_ == null && buyCardIds != ""&& buyCardIds!="0")
            {
                // The format is id,price pairs separated by ';'. For example, "12,300;15,450;"
                // gives card 12 at price 300 and card 15 at price 450.
                var buyCardInfos = buyCardIds.Split(new char[] { ';' });
                int count = buyCardInfos.Length;
                // A trailing ';' leaves an empty last piece, which is left out of the count.
                if (buyCardInfos[count - 1] == "")
                {
                    count = buyCardInfos.Length - 1;
                }
                buyCards_ = new DFCbuyCardInfo[count];
                for (int i = 0; i < count; i++)
                {
                    // Convert.ToInt32 throws a FormatException if the id or price text is not
                    // numeric.
                    var buyCardInfo = buyCardInfos[i].Split(new char[] { ',' });
                    buyCards_[i] = new DFCbuyCardInfo();
                    // The shallow copy lets this card take its own lineup item and price without
                    // changing the card the factory returns.
                    var card = PRIVORAEntityFactory.create<PRIVORACard>(Convert.ToInt32(buyCardInfo[0])).ShallowCopy();
                    card.coreGameItems = DFCGM.current.PRIVORAPlayerClub.getNullLineupItem();
                    card.cardPrice = Convert.ToInt32(buyCardInfo[1]);
                    buyCards_[i].card = card;
                }

            }
            return buyCards_;
        }
    }

    private DFCbuyCardInfo[] buyCards_;


    //对局球队
    [PRIVORAIgnore]
    public DFCNPCTeamNovice dFCNPCTeamovice
    {
        get
        {
            // The team is re-created from lineupId on each read, so the repeated reads in
            // getSelfAllcard each call create.
            teamPractice_ = PRIVORAEntityFactory.create<DFCNPCTeamNovice>(lineupId);
            return teamPractice_;
        }
    }

    private DFCNPCTeamNovice teamPractice_;

    private DFCNPCTeamNovice teamBPractice_;

    public PRIVORACard[] getSelfAllcard()
    {
        System.Collections.Generic.List<PRIVORACard> list = new System.Collections.Generic.List<PRIVORACard>();
        if (dFCNPCTeamovice != null)
        {
            for (int i = 0; i < dFCNPCTeamovice.cardStartingIds.Length; i++)
            {
                // Like the enemy side, this is copied, so the shared card instance keeps its
                // lineup item.
                var card = PRIVORAEntityFactory.create<PRIVORACard>(dFCNPCTeamovice.cardStartingIds[i]).ShallowCopy();
                card.coreGameItems = DFCGM.current.PRIVORAPlayerClub.getNullLineupItem();
                list.Add(card);
            }
        }

        // Card 456 is added only after guide 304 is passed and before guide 505 is passed.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(304) && !DFCGM.current.PRIVORAPlayerClub.passGuide(505))
        {
            var card = PRIVORAEntityFactory.create<PRIVORACard>(456).ShallowCopy();
            card.coreGameItems = DFCGM.current.PRIVORAPlayerClub.getNullLineupItem();
            list.Add(card);
        }
        // Card 344 is added once guide 700 is passed, independently of the check above.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(700))
        {
            var card = PRIVORAEntityFactory.create<PRIVORACard>(344).ShallowCopy();
            card.coreGameItems = DFCGM.current.PRIVORAPlayerClub.getNullLineupItem();
            list.Add(card);
        }
        return list.ToArray();
    }

    //对局球队
    [PRIVORAIgnore]
    public DFCNPCTeamNovice dFCNPCTeamoviceB
    {
        get
        {
            // The result is stored in teamPractice_, the same field the self-team getter writes.
            teamPractice_ = PRIVORAEntityFactory.create<DFCNPCTeamNovice>(enemyLineupId);
            return teamPractice_;
        }
    }

    public PRIVORACard[] getEnemyAllcard()
    {
        System.Collections.Generic.List<PRIVORACard> list = new System.Collections.Generic.List<PRIVORACard>();
        if (dFCNPCTeamoviceB != null)
        {
            for (int i = 0; i < dFCNPCTeamoviceB.cardStartingIds.Length; i++)
            {
                var card = PRIVORAEntityFactory.create<PRIVORACard>(dFCNPCTeamoviceB.cardStartingIds[i]).ShallowCopy();
                card.coreGameItems = DFCGM.current.PRIVORAPlayerClub.getNullLineupItem();
                list.Add(card);
            }
        }
        return list.ToArray();
    }
}

public class DFCNPCTeamNovice : PRIVORALineup
{
    /// <summary>
    /// Looks the card up by id in the player club's npcCards, and returns null when no card has
    /// that id.
    /// </summary>
    protected override PRIVORACardBase getCardBaseById(int id)
    {
        return DFCGM.current.PRIVORAPlayerClub.npcCards.FirstOrDefault(a => a.id == id);
    }

    //亮面队服
    [PRIVORATableCol]
    public int jerseyId;
}

public class DFCNPCTeamFetter : PRIVORALineup
{
    /// <summary>
    /// Uses the same NPC-card lookup as DFCNPCTeamNovice.
    /// </summary>
    protected override PRIVORACardBase getCardBaseById(int id)
    {
        return DFCGM.current.PRIVORAPlayerClub.npcCards.FirstOrDefault(a => a.id == id);
    }
}
