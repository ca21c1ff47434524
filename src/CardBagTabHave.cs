/*
 * Supplies card-bag tab data: lineup cards with id below the club's rentIdAdds, and
 * recruit-flagged cards from the sorted soul-stone list, with text and recruit flags both off.
 */
using UniLinq;

public class CardBagTabHave : CCTabButton, ICardBagData
{
    public int isShow()
    {
        return 0;
    }

    public Card[] getBagCards()
    {
        // Sorts by footballerPosition1 descending, then FIFAAbility descending, then abilityValue
        // ascending.
        return (from a in GM.current.playerClub.cards
                where a.isLineup && a.id < GM.current.playerClub.rentIdAdds
                orderby a.footballerPosition1 descending, a.FIFAAbility descending, a.abilityValue
                select a).ToArray<Card>();
    }

    public Card[] getLocalCards()
    {
        return (from a in GM.current.playerClub.getSortedSoulStoneCards()
                where a.isRecruit
                select a).ToArray<Card>();
    }

    public bool isTextShow()
    {
        return false;
    }

    public bool isRecruit()
    {
        return false;
    }
}
