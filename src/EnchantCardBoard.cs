/*
 * Waits for the player's club to load, orders its cards, then fills the content area with one
 * pooled item per card, adding one item each frame. Each item receives its card, this board's
 * transform for closing, and the content area for clearing.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;
using System.Collections;

public class EnchantCardBoard : MonoBehaviour
{
    [SerializeField]
    protected RectTransform contentTrans_;

    IEnumerator Start()
    {
        while (GM.current.playerClub == null)
            yield return new WaitForEndOfFrame();
        // Lineup cards come first, then bench cards, then higher newAbilityValue, with ascending
        // id breaking ties.
        var cards = GM.current.playerClub.cards
            .OrderByDescending(a => a.isLineup)
            .ThenByDescending(a => a.isBench)
            .ThenByDescending(a => a.newAbilityValue)
            .ThenBy(a => a.id).ToArray();
        yield return new WaitForEndOfFrame();
        StartCoroutine(reload(cards));
    }

    protected IEnumerator reload(Card[] cards)
    {
        if (cards != null)
        {
            for (int i = 0; i < cards.Length; ++i)
            {
                yield return new WaitForEndOfFrame();
                var card = cards[i];
                var cardItem = GM.current.objectPool.pop<EnchantCardItem>(contentTrans_, null);
                cardItem.loadData(card);
                cardItem.boardParent = transform;
                cardItem.content(contentTrans_);
            }
        }
    }
}
