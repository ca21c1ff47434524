/*
 * Supplies the recruit tab: recruit-flagged bag cards below rentIdAdds and recruit-flagged cached
 * soul-stone cards. Among these tabs, only this one returns true from isRecruit.
 */
using UniLinq;

public class CardBagTabRecruit : CCTabButton, ICardBagData
{
    public int isShow()
    {
        return 5;
    }

    public Card[] getBagCards()
    {
        // Both lists sort by FIFAAbility descending, then abilityValue ascending.
        return (from a in GM.current.playerClub.cards
                where a.isRecruit && a.id < GM.current.playerClub.rentIdAdds
                orderby a.FIFAAbility descending, a.abilityValue
                select a).ToArray<Card>();
    }

    public Card[] getLocalCards()
    {
        return (from a in GM.current.playerClub.getCacheSoulStoneCard()
                where a.isRecruit
                orderby a.FIFAAbility descending, a.abilityValue
                select a).ToArray<Card>();
    }

    public bool isRecruit()
    {
        return true;
    }
}
