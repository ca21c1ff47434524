/*
 * One fetter entry from the server: its card ids, fetter id and core armor ids, plus openFlag and
 * fetterNumber, which PRIVORARandomAttrs.GetCompleteServerCardFetters fills in.
 */
using UnityEngine;

public class ServerCardFetter : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int[] cardIds;
    [PRIVORAAsyncResponse]
    public int fetterId;
    [PRIVORAAsyncResponse]
    public int[] coreGameArmor;
    [PRIVORAIgnore]
    public int openFlag;
    [PRIVORAIgnore]
    public int fetterNumber;

    public bool isOwned(int cardId)
    {
        if (cardIds == null)
            return false;
        int length = cardIds.Length;
        // Linear search; a null cardIds means no card is owned.
        for (int i = 0; i < length; i++)
        {
            if (cardIds[i] == cardId)
                return true;
        }
        return false;
    }

    public int fetterLength
    {
        get
        {
            // Counts cards plus core armor and treats null arrays as empty, so 3 cards and 1 armor
            // give 4.
            int cardLength = 0;
            int coreLength = 0;
            if (cardIds != null && cardIds.Length > 0)
            {
                cardLength = cardIds.Length;
            }
            if (coreGameArmor != null && coreGameArmor.Length > 0)
            {
                coreLength = coreGameArmor.Length;
            }
            return cardLength + coreLength;
        }
    }
}
