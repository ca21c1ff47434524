/*
 * Shop cell for league entries with a discount badge and a click that opens the league confirm
 * board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopLeagueItem : ShopItem
{
    protected override void ShowDiscount(ItemsContext itemsContext)
    {
        discount_.transform.parent.gameObject.SetActive(
            itemsContext.discount > 0 && itemsContext.discount < 100
        );

        // The discount is shown divided by ten, so 70 reads 7; values of 0 or 100 and above hide
        // the badge.
        discount_.text = (itemsContext.discount / 10.0F).ToString();
    }

    protected override IEnumerator OnShopItemClick()
    {
        yield return StartCoroutine(base.OnShopItemClick());
        CMM.current.ui.show<ShopLeagueConfirmBoard>().loadData(itemsContext_);
        yield return new WaitForEndOfFrame();
    }
}
