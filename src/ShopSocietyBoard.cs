/*
 * Runs the society shop: it waits for the player club, fetches the shop from the server and hands
 * the item list to the base ShopBoard, and a refresh paid in diamonds reloads that list. Start and
 * the refresh follow the same order: sync, stop on a server error, call syncToMemory, then read
 * shopSocietyItemsContext from the player club.
 */
using UnityEngine;

public class ShopSocietyBoard : ShopBoard
{
	private System.Collections.IEnumerator Start()
		{
			// Checks once per frame until the player club exists, because the item context read
			// later lives on it.
			while (GM.current.playerClub == null)
				yield return new WaitForEndOfFrame();
            ShopSocietyWrapper shopSocietyWrapper = new ShopSocietyWrapper();
            yield return StartCoroutine(shopSocietyWrapper.sync());
            if (shopSocietyWrapper.hasServerError)
            {
                // A failed fetch closes the board instead of showing an empty shop.
                UIExtend.CCClose(transform, true);
                yield break;
            }
            shopSocietyWrapper.syncToMemory();
            base.init(GM.current.playerClub.shopSocietyItemsContext, ShopBoardType.ShopSocietyBoard, ShopItemType.ShopSocietyItem);
		}

		private void OnRefresh()
		{
			// The cost shown and checked is refreshCurrencyShop; canPay runs only after the player
			// confirms, and a shortfall opens the top-up prompt instead of sending the request.
			CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("你要花费{0}钻石刷新商店吗?"), GM.current.playerClub.refreshCurrencyShop), "").OnConfirm = delegate()
			{
				if (GM.current.playerClub.canPay(ClassType.Diamond, GM.current.playerClub.refreshCurrencyShop))
					base.StartCoroutine(this.OnRefreshShopSociety());
                else
                {
                    CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                    CMM.current.playSoundEffect("Audio/waringEffect");
                }
			};
		}

		private System.Collections.IEnumerator OnRefreshShopSociety()
		{
            RefreshShopSocietyWrapper refreshShopSocietyWrapper = new RefreshShopSocietyWrapper();
            yield return StartCoroutine(refreshShopSocietyWrapper.sync());
            if (refreshShopSocietyWrapper.hasServerError)
            {
                yield break;
            }
            refreshShopSocietyWrapper.syncToMemory();
            base.refreshItemContext(GM.current.playerClub.shopSocietyItemsContext);
            // A reload still running from earlier is stopped before a new one starts, so two
            // reloads never fill the list at once.
            if (reloadItemsIEnumerator_ != null)
                base.StopCoroutine(reloadItemsIEnumerator_);
            reloadItemsIEnumerator_ = base.reload();
            base.StartCoroutine(reloadItemsIEnumerator_); 
			yield break;
		}
}
