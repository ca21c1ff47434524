/*
 * Runs the base buy step, then requests the guild shop purchase for this item and applies it
 * locally. After the end-of-buy step it destroys the board, but a server error leaves it open.
 */
using System.Collections;
using GFDataCenter;
public class GuildShopConfirmBoard : ShopConfirmBoard {

	protected override IEnumerator OnBuy ()
	{
		yield return StartCoroutine (base.OnBuy ());
		BuyGuildShopWrapper wrapper = new BuyGuildShopWrapper ();
		wrapper.guildshopItemId = itemsContext_.id;
		yield return StartCoroutine (wrapper.sync ());

		if (wrapper.hasServerError) {
			yield break;
		}
		wrapper.syncToMemory ();

		yield return StartCoroutine (OnBuyEnd ());

		DestroyImmediate (transform.gameObject);
	}
}
