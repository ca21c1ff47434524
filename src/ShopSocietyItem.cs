/*
 * After the base click handling, opens a society confirm board for this item's context.
 */
using UnityEngine;

public class ShopSocietyItem : ShopItem
{
	protected override System.Collections.IEnumerator OnShopItemClick()
		{
			yield return StartCoroutine(base.OnShopItemClick());
			CMM.current.ui.show<ShopSocietyConfirmBoard>().loadData(itemsContext_);
			yield return new WaitForEndOfFrame();
			yield break;
		}
}
