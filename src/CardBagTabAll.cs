/*
 * Tab data source that lists every club card and every cached soul-stone card, with no position
 * filter.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class CardBagTabAll : CCTabButton , ICardBagData{
    public int isShow() {
        return -1;
    }

    public Card[] getBagCards() {
        // Keeps cards with id below rentIdAdds, including lineup cards, and sorts them by name in
        // descending order.
        return GM.current.playerClub.cards.Where(a => a.id < GM.current.playerClub.rentIdAdds).OrderByDescending(a => a.name).ToArray();
    }
    
    public Card[] getLocalCards() {
        return GM.current.playerClub.getCacheSoulStoneCard();
    }

    public bool isTextShow() {
        return true;
    }

    public bool isRecruit() {
        return false;
    }
}
