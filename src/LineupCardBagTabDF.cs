using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab of the lineup board's bench for the DF position group: the defenders on the bench, sorted.
/// </summary>
public class LineupCardBagTabDF : CCTabButton, ILineupCardBagData
{

    public Card[] getBenchCards()
    {
        var lineupBoard = this.CCFindInParents<LineupBoard>();
        Card[] prepCards = lineupBoard.getPrepCards(lineupBoard.getCards(), lineupBoard.generateCardStartingIds(), GM.current.playerClub.originalCardIds);
        return GM.current.playerClub.benchCardSorted(prepCards, CardPostionMini.B);
    }

    public CardPostionMini getCardPostionMini()
    {
        return CardPostionMini.B;
    }

    public bool isRentCardTab()
    {
        return false;
    }

}
