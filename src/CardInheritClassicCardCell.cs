/*
 * Builds one row of the target list: for each non-null card of the pair it spawns a target item,
 * loads the card, links the item back to the board and waits a frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardInheritClassicCardCell : MonoBehaviour
{
    [SerializeField]
    protected RectTransform cardsContent_;

    public IEnumerator loadData(CardInheritClassicCardBoard board, Card item1, Card item2)
    {
        if (item1 != null)
        {
            CardInheritClassicCardItem cell = CMM.current.ui.show<CardInheritClassicCardItem>(cardsContent_);
            cell.loadData(item1);
            cell.parentBoard_ = board;
            yield return new WaitForEndOfFrame();
        }

        // item2 is null on the last row when the board's list has an odd length.
        if (item2 != null)
        {
            CardInheritClassicCardItem cell = CMM.current.ui.show<CardInheritClassicCardItem>(cardsContent_);
            cell.loadData(item2);
            cell.parentBoard_ = board;
            yield return new WaitForEndOfFrame();
        }
    }
}
