using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab of the lineup board's bench for the GK position group: the goalkeepers on the bench, sorted.
/// </summary>
public class LineupCardBagTabGK : CCTabButton, ILineupCardBagData
{

    public Card[] getBenchCards()
    {
        var lineupBoard = this.CCFindInParents<LineupBoard>();
        Card[] prepCards = lineupBoard.getPrepCards(lineupBoard.getCards(), lineupBoard.generateCardStartingIds(), GM.current.playerClub.originalCardIds);
        return GM.current.playerClub.benchCardSorted(prepCards, CardPostionMini.GK);
    }

    public CardPostionMini getCardPostionMini()
    {
        return CardPostionMini.GK;
    }

    public bool isRentCardTab()
    {
        return false;
    }

}
