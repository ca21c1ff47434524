/*
 * Buys a society shop item: after the base purchase step it sends a buy request for the item's id,
 * runs the base end step on success and then destroys the board, while a server error leaves the
 * board open.
 */
using UnityEngine;

public class ShopSocietyConfirmBoard : ShopConfirmBoard
{
	protected override System.Collections.IEnumerator OnBuy()
		{
			yield return StartCoroutine(base.OnBuy());
            BuyShopSocietyWrapper buyShopSocietyWrapper = new BuyShopSocietyWrapper();
            buyShopSocietyWrapper.shopSocietyId = itemsContext_.id;
            yield return StartCoroutine(buyShopSocietyWrapper.sync());
            if (buyShopSocietyWrapper.hasServerError)
            {
                yield break;
            }
            buyShopSocietyWrapper.syncToMemory();
            yield return StartCoroutine(base.OnBuyEnd());
            DestroyImmediate(transform.gameObject);
			yield break;
		}
}
