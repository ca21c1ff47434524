/*
 * Card-bag tab for position M: it asks benchCardSorted to filter the enclosing
 * PRIVORALineupBoard's prepared cards by M, with the all-cards flag false.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupCardBagTabMF : PRIVORATabButton,DFCILineupCardBagData
{

    public PRIVORACard[] getBenchCards()
    {
        var lineupCardBag = UIDFCExtend.PRIVORAFindInParents<PRIVORALineupBoard>(this);
        PRIVORACard[] getLineupCards = lineupCardBag.getAllPrepCards();
        return DFCGM.current.PRIVORAPlayerClub.benchCardSorted(getLineupCards, PRIVORACardPostionMini.M, false);
    }


    public PRIVORACardPostionMini getCardPostionMini()
    {
        return PRIVORACardPostionMini.M;
    }

    public bool isAllCardTab()
    {
        return false;
    }

}
