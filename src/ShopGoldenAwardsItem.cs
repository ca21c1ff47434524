/*
 * Shop cell for golden-awards entries that shows a discount badge and opens the golden-awards
 * confirm board for its entry when clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopGoldenAwardsItem : ShopItem
{
    protected override void ShowDiscount(ItemsContext itemsContext)
    {
        discount_.transform.parent.gameObject.SetActive(
            itemsContext.discount > 0 && itemsContext.discount < 100
        );

        // The value is divided by ten, so 85 shows as 8.5; the badge appears only for 1 to 99.
        discount_.text = (itemsContext.discount / 10.0F).ToString();
    }

    protected override IEnumerator OnShopItemClick()
    {
        yield return StartCoroutine(base.OnShopItemClick());

        CMM.current.ui.show<ShopGoldenAwardsConfirmBoard>().loadData(itemsContext_);

        yield return new WaitForEndOfFrame();
    }
}
