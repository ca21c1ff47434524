/*
 * Confirm board for buying one expedition shop item. After the base purchase step it sends the
 * item's id to the server, stores the result, runs the end step and destroys the board.
 */
using SimpleJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopExpeditionConfirmBoard : ShopConfirmBoard
{
    protected override IEnumerator OnBuy()
    {
        yield return StartCoroutine(base.OnBuy());
        var wrapper = new BuyShopExpeditionWrapper();
        wrapper.shopExpeditionId = itemsContext_.id;
        yield return StartCoroutine(wrapper.sync());
        // On a server error the board stays open and OnBuyEnd does not run.
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();
        yield return StartCoroutine(OnBuyEnd());
        DestroyImmediate(transform.gameObject);
    }
}
