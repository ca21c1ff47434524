/*
 * Shows a sell prompt for one card, then the OnSell coroutine sends the sale to the server,
 * applies the result locally and calls CCClose on both this board and the transform passed to
 * loadData.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class SellCardBoard : SellBoard
{
    [SerializeField]
    protected Text title_;
    [SerializeField]
    protected Text money_;

    private Card card_;

    private Transform parent_;

    public void loadData(Card card,Transform parent)
    {
        card_ = card;
        parent_ = parent;
        title_.text = string.Format(l.localize("解雇  <color={0}>{1}</color>  可获得"), "#4d9dec",card.name);
        money_.text = "1111";
    }

    IEnumerator OnSell()
    {
        if (card_ == null)
        {
            yield break;
        }
        SellCardWrapper wrapper = new SellCardWrapper();
        wrapper.cardIndex = card_.id;
        // Waits for the server round trip; on an error the board stays open and nothing is written
        // to memory.
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        transform.CCClose(true);
        parent_.CCClose(true);
    }
}
