/*
 * Card-bag tab for position GK: it asks benchCardSorted to filter the enclosing
 * PRIVORALineupBoard's prepared cards by GK, with the all-cards flag false.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupCardBagTabGK : PRIVORATabButton,DFCILineupCardBagData
{

    public PRIVORACard[] getBenchCards()
    {
        var lineupCardBag = UIDFCExtend.PRIVORAFindInParents<PRIVORALineupBoard>(this);
        PRIVORACard[] getLineupCards = lineupCardBag.getAllPrepCards();
        return DFCGM.current.PRIVORAPlayerClub.benchCardSorted(getLineupCards, PRIVORACardPostionMini.GK, false);
    }

    public PRIVORACardPostionMini getCardPostionMini()
    {
        return PRIVORACardPostionMini.GK;
    }

    public bool isAllCardTab()
    {
        return false;
    }

}
