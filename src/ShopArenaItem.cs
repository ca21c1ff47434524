/*
 * Arena shop cell whose click, after the base click steps, opens the arena purchase dialog for its
 * own item context.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopArenaItem : ShopItem
{
    protected override IEnumerator OnShopItemClick()
    {
        yield return StartCoroutine(base.OnShopItemClick());
        CMM.current.ui.show<ShopArenaConfirmBoard>().loadData(itemsContext_);
        yield return new WaitForEndOfFrame();
    }
}
