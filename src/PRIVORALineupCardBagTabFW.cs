/*
 * Card-bag tab for position ST: it asks benchCardSorted to filter the enclosing
 * PRIVORALineupBoard's prepared cards by ST, with the all-cards flag false.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupCardBagTabFW : PRIVORATabButton,DFCILineupCardBagData
{

    public PRIVORACard[] getBenchCards()
    {
        var lineupCardBag = UIDFCExtend.PRIVORAFindInParents<PRIVORALineupBoard>(this);
        PRIVORACard[] getLineupCards = lineupCardBag.getAllPrepCards();
        return DFCGM.current.PRIVORAPlayerClub.benchCardSorted(getLineupCards, PRIVORACardPostionMini.ST, false);
    }

    public PRIVORACardPostionMini getCardPostionMini()
    {
        return PRIVORACardPostionMini.ST;
    }

    public bool isAllCardTab()
    {
        return false;
    }

}
