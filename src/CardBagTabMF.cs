/*
 * Supplies a tab limited to cards whose footballerPosition1 maps through mini() to
 * CardPostionMini.M: non-lineup bag cards below rentIdAdds and matching cached soul-stone cards.
 */
using UniLinq;

public class CardBagTabMF : CCTabButton, ICardBagData
{
    public int isShow()
    {
        return 3;
    }

    public Card[] getBagCards()
    {
        // The bag list is ordered by FIFAAbility descending, with ties broken by abilityValue
        // ascending; the soul-stone list keeps the cache's order.
        return (from a in GM.current.playerClub.cards
                where a.footballerPosition1.mini() == CardPostionMini.M && !a.isLineup && a.id < GM.current.playerClub.rentIdAdds
                orderby a.FIFAAbility descending, a.abilityValue
                select a).ToArray<Card>();
    }

    public Card[] getLocalCards()
    {
        return (from a in GM.current.playerClub.getCacheSoulStoneCard()
                where a.footballerPosition1.mini() == CardPostionMini.M
                select a).ToArray<Card>();
    }

    public bool isTextShow()
    {
        return true;
    }

    public bool isRecruit()
    {
        return false;
    }

}
