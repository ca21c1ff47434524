using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rent tab of the lineup board; the board lists the rent cards itself, so it returns no bench cards.
/// </summary>
public class LineupCardBagTabRent : CCTabButton, ILineupCardBagData
{

    public Card[] getBenchCards()
    {
        return null;
    }

    public CardPostionMini getCardPostionMini()
    {
        return CardPostionMini.ST;
    }

    public bool isRentCardTab()
    {
        return true;
    }

}
