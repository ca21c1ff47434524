/*
 * Tab data source for cards whose primary position's mini category is CardPostionMini.B, applied
 * to both the club's cards and the cached soul-stone cards.
 */
using UnityEngine;
using UnityEngine.UI;
using UniLinq;


public class CardBagTabDF : CCTabButton, ICardBagData {

    public int isShow() {
        return 2;
    }

    public Card[] getBagCards() {
        // Excludes lineup cards and ids at or above rentIdAdds, then sorts by FIFAAbility
        // descending, breaking ties by abilityValue ascending.
        return GM.current.playerClub.cards.Where(a => a.footballerPosition1.mini() == CardPostionMini.B && !a.isLineup && a.id < GM.current.playerClub.rentIdAdds).OrderByDescending(a => a.FIFAAbility).ThenBy(a => a.abilityValue).ToArray();
    }

    public Card[] getLocalCards() {
        // Cached soul-stone cards are filtered only by position and keep their cached order.
        return GM.current.playerClub.getCacheSoulStoneCard().Where(a => a.footballerPosition1.mini() == CardPostionMini.B).ToArray();
    }

    public bool isTextShow() {
        return true;
    }

    public bool isRecruit() {
        return false;
    }
}
