using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab of the lineup board's bench for the MF position group: the midfielders on the bench, sorted.
/// </summary>
public class LineupCardBagTabMF : CCTabButton, ILineupCardBagData
{

    public Card[] getBenchCards()
    {
        var lineupBoard = this.CCFindInParents<LineupBoard>();
        Card[] prepCards = lineupBoard.getPrepCards(lineupBoard.getCards(), lineupBoard.generateCardStartingIds(), GM.current.playerClub.originalCardIds);
        return GM.current.playerClub.benchCardSorted(prepCards, CardPostionMini.M);
    }

    public CardPostionMini getCardPostionMini()
    {
        return CardPostionMini.M;
    }

    public bool isRentCardTab()
    {
        return false;
    }

}
