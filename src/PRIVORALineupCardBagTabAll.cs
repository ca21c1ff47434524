/*
 * Card-bag tab that lists all bench cards: it finds the enclosing PRIVORALineupBoard and passes
 * its prepared cards to benchCardSorted with ST and true, and it reports itself as the all-cards
 * tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupCardBagTabAll : PRIVORATabButton,DFCILineupCardBagData
{

    public PRIVORACard[] getBenchCards()
    {
        var lineupCardBag = UIDFCExtend.PRIVORAFindInParents<PRIVORALineupBoard>(this);
        PRIVORACard[] getLineupCards = lineupCardBag.getAllPrepCards();
        return DFCGM.current.PRIVORAPlayerClub.benchCardSorted(getLineupCards, PRIVORACardPostionMini.ST, true);
    }

    public PRIVORACardPostionMini getCardPostionMini()
    {
        return PRIVORACardPostionMini.M;
    }

    public bool isAllCardTab()
    {
        return true;
    }

}
