/*
 * Card-bag tab whose bench-card list is null, so callers must handle null; it reports position ST
 * and is not the all-cards tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupCardBagTabRent : PRIVORATabButton,DFCILineupCardBagData
{

    public PRIVORACard[] getBenchCards()
    {
        
        return null;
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
