/*
 * Expedition-currency shop board built on ShopBoard. Start waits frame by frame until the player
 * club exists, then syncs the expedition shop with the server, stores the result and passes the
 * club's expedition item list to init. A server error during that first sync closes the board.
 * OnRefresh asks for confirmation with the refresh price and checks the expedition money; on
 * success it syncs a refreshed list and restarts the item reload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopExpeditionBoard : ShopBoard
{
    IEnumerator Start()
    {
        ShopExpeditionWrapper wrapper;
        while (true)
        {
            // Checks once per frame, so the sync starts only after playerClub is set.
            yield return new WaitForEndOfFrame();
            if (GM.current.playerClub == null)
                continue;
            wrapper = new ShopExpeditionWrapper();
            yield return StartCoroutine(wrapper.sync());
            break;
        }
        if (wrapper.hasServerError)
        {
            UIExtend.CCClose(transform, true);
            yield break;
        }
        wrapper.syncToMemory();
        this.init(GM.current.playerClub.shopExpeditionItemsContext, ShopBoardType.ShopExpeditionBoard, ShopItemType.ShopExpeditionItem);
    }

    void OnRefresh()
    {
        // The prompt shows refreshCurrencyShop as the price, and the payment check uses the same
        // field.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("你要花费{0}挑战币刷新商店吗?"), GM.current.playerClub.refreshCurrencyShop), "").OnConfirm = () =>
        {
            if (!GM.current.playerClub.canPay(ClassType.ExpeditionMoney, GM.current.playerClub.refreshCurrencyShop))
            {
                CMM.current.ui.showSingletonMessage(string.Format(l.localize("挑战币不足!")), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                return;
            }
            StartCoroutine(OnRefreshShopExpedition());
        };
    }

    IEnumerator OnRefreshShopExpedition()
    {
        RefreshShopExpeditionWrapper wrapper = new RefreshShopExpeditionWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;
        // The refreshed list is read back from the club, so syncToMemory must run first.
        wrapper.syncToMemory();
        refreshItemContext(GM.current.playerClub.shopExpeditionItemsContext);
        // A reload that is still running is stopped, so two reloads never fill the items at the
        // same time.
        if (reloadItemsIEnumerator_ != null) StopCoroutine(reloadItemsIEnumerator_);
        reloadItemsIEnumerator_ = reload();
        StartCoroutine(reloadItemsIEnumerator_);
    }
}
