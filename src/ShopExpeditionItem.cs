/*
 * Expedition shop entry: after the base click handling, it opens the expedition confirm board
 * loaded with this item's data.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;

public class ShopExpeditionItem : ShopItem
{
    protected override IEnumerator OnShopItemClick()
    {
        yield return StartCoroutine(base.OnShopItemClick());

        var board = CMM.current.ui.show<ShopExpeditionConfirmBoard>();
        board.loadData(itemsContext_);
        yield return new WaitForEndOfFrame();
    }
}
