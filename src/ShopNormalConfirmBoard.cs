/*
 * Buys a normal-shop item once the base buy step has finished, by sending the item's id to the
 * server. A server error leaves the board open; on success it syncs, waits for the buy-end step
 * and destroys the board.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using System.Collections;
using System.Collections.Generic;

public class ShopNormalConfirmBoard : ShopConfirmBoard {

    protected override IEnumerator OnBuy(){
        yield return StartCoroutine(base.OnBuy());

        var bw = new BuyShopNormalWrapper();
        bw.shopNormalId = itemsContext_.id;
        yield return StartCoroutine(bw.sync());
        if (bw.hasServerError) {
            yield break;
        } else {
            bw.syncToMemory();

            yield return StartCoroutine(OnBuyEnd());                        
            DestroyImmediate(transform.gameObject);
        }

    }

}
