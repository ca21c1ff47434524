/*
 * Card-bag tab for position B: it asks benchCardSorted to filter the enclosing
 * PRIVORALineupBoard's prepared cards by B, with the all-cards flag false.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupCardBagTabDF : PRIVORATabButton,DFCILineupCardBagData
{

    public PRIVORACard[] getBenchCards()
    {
        var lineupCardBag = UIDFCExtend.PRIVORAFindInParents<PRIVORALineupBoard>(this);
        PRIVORACard[] getLineupCards = lineupCardBag.getAllPrepCards();
        return DFCGM.current.PRIVORAPlayerClub.benchCardSorted(getLineupCards, PRIVORACardPostionMini.B, false);
    }

    public PRIVORACardPostionMini getCardPostionMini()
    {
        return PRIVORACardPostionMini.B;
    }

    public bool isAllCardTab()
    {
        return false;
    }

}
