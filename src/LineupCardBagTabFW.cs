using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab of the lineup board's bench for the FW position group: the forwards on the bench, sorted.
/// </summary>
public class LineupCardBagTabFW : CCTabButton, ILineupCardBagData
{

    public Card[] getBenchCards()
    {
        var lineupBoard = this.CCFindInParents<LineupBoard>();
        Card[] prepCards = lineupBoard.getPrepCards(lineupBoard.getCards(), lineupBoard.generateCardStartingIds(), GM.current.playerClub.originalCardIds);
        return GM.current.playerClub.benchCardSorted(prepCards, CardPostionMini.ST);
    }

    public CardPostionMini getCardPostionMini()
    {
        return CardPostionMini.ST;
    }

    public bool isRentCardTab()
    {
        return false;
    }

}
