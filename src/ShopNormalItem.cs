/*
 * Normal shop entry. After the base click step, a click opens a normal confirm board loaded with
 * this entry's item context.
 */
using System.Collections;
using UnityEngine;
using SimpleJson;
using System.Collections.Generic;

    public class ShopNormalItem : ShopItem{

    protected override IEnumerator OnShopItemClick() {
        yield return StartCoroutine(base.OnShopItemClick());
        CMM.current.ui.show<ShopNormalConfirmBoard>().loadData(itemsContext_);
        yield return new WaitForEndOfFrame();
    }
}
