/*
 * Runs the base click handling, then shows a localized tip while the guild shop reports isFirst,
 * otherwise opens the guild confirm board for this item.
 */
using UnityEngine;
using System.Collections;
public class GuildShopItem : ShopItem {

	protected override IEnumerator OnShopItemClick ()
	{
		yield return StartCoroutine (base.OnShopItemClick ());
		if (GuildShopBoard.getInstace ().isFirst) {
			CMM.current.ui.show<TipsBoard> (l.localize (GameUtil.GetDicByID (1102)));
		}else{
			CMM.current.ui.show<GuildShopConfirmBoard> ().loadData (itemsContext_);
		}

		yield return new WaitForEndOfFrame ();
		yield break;
	}
}
