/*
 * Supplies a tab of cards whose id is above the club's rentIdAdds, taken from both owned cards and
 * cached soul-stone cards, without lineup or recruit filtering or sorting.
 */
using UniLinq;

public class CardBagTabRent : CCTabButton, ICardBagData
{
    public int isShow()
    {
        return 6;
    }

    public Card[] getBagCards()
    {
        return (from a in GM.current.playerClub.cards
                where a.id > GM.current.playerClub.rentIdAdds
                select a).ToArray<Card>();
    }

    public Card[] getLocalCards()
    {
        return (from a in GM.current.playerClub.getCacheSoulStoneCard()
                where a.id > GM.current.playerClub.rentIdAdds
                select a).ToArray<Card>();
    }

    public bool isRecruit()
    {
        return false;
    }
}
