/*
 * Supplies a tab of bag cards outside the lineup below rentIdAdds, plus cached soul-stone cards
 * not flagged recruit, with text shown.
 */
using UniLinq;

public class CardBagTabNotHave : CCTabButton, ICardBagData
{
    public int isShow()
    {
        return -1;
    }

    public Card[] getBagCards()
    {
        // Cards with isBench true come first, then higher newAbilityValue, then lower id.
        return (from a in GM.current.playerClub.cards
                where !a.isLineup && a.id < GM.current.playerClub.rentIdAdds
                orderby a.isBench descending, a.newAbilityValue descending, a.id
                select a).ToArray<Card>();
    }

    public Card[] getLocalCards()
    {
        return (from a in GM.current.playerClub.getCacheSoulStoneCard()
                where !a.isRecruit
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
