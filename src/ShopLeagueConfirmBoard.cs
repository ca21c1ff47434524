/*
 * Confirm board for league entries: after the base purchase step it sends the buy request, applies
 * it, runs the end step and destroys itself, staying open on a server error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopLeagueConfirmBoard : ShopConfirmBoard
{
    protected override IEnumerator OnBuy()
    {
        yield return StartCoroutine(base.OnBuy());

        var wrapper = new BuyShopLeagueWrapper();

        wrapper.shopLeagueId = itemsContext_.id;

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        yield return StartCoroutine(OnBuyEnd());

        DestroyImmediate(transform.gameObject);
    }
}
