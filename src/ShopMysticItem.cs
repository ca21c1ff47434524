/*
 * Mystic shop entry: a discount badge appears only for discounts strictly between 0 and 100 and
 * reads discount/10 (75 reads 7.5). A click opens a mystic confirm board loaded with this entry's
 * item context.
 */
using UnityEngine;
using SimpleJson;
using System.Collections;
using System.Collections.Generic;

public class ShopMysticItem : ShopItem{

    protected override void ShowDiscount(ItemsContext itemsContext){

        discount_.transform.parent.gameObject.SetActive(itemsContext.discount > 0 && itemsContext.discount < 100);
        discount_.text = (itemsContext.discount / 10f).ToString();
    }

    protected override IEnumerator OnShopItemClick(){       
        yield return StartCoroutine(base.OnShopItemClick());
        CMM.current.ui.show<ShopMysticConfirmBoard>().loadData(itemsContext_);
        yield return new WaitForEndOfFrame();
    }
}
