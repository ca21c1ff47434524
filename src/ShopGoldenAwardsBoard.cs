/*
 * Diamond shop board that follows the same flow as the expedition board. Start waits until the
 * player club exists, then syncs the golden-awards shop. It closes itself on a server error;
 * otherwise it stores the data and builds the items from the club's golden-awards list. Refreshing
 * asks for confirmation with a price of refreshCurrencyShop paid in diamonds, and a shortage opens
 * the currency board instead of a plain message.
 */
using SimpleJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopGoldenAwardsBoard : ShopBoard
{
    IEnumerator Start()
    {
        ShopGoldenAwardsWrapper wrapper;
        while (true)
        {
            // Waiting one frame per loop lets the club finish loading before the first sync.
            yield return new WaitForEndOfFrame();
            if (GM.current.playerClub == null)
                continue;
            wrapper = new ShopGoldenAwardsWrapper();
            yield return StartCoroutine(wrapper.sync());
            break;
        }
        if (wrapper.hasServerError)
        {
            UIExtend.CCClose(transform, true);
            yield break;
        }
        wrapper.syncToMemory();
        this.init(GM.current.playerClub.shopGoldenAwardsItemsContext, ShopBoardType.ShopGoldenAwardsBoard, ShopItemType.ShopGoldenAwardsItem);
    }

    void OnRefresh()
    {
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("你要花费{0}钻石刷新商店吗?"), GM.current.playerClub.refreshCurrencyShop), "").OnConfirm = () =>
        {
            if (!GM.current.playerClub.canPay(ClassType.Diamond, GM.current.playerClub.refreshCurrencyShop))
            {
                // Unlike the expedition board, a diamond shortage opens CurrencyNotEnough, which
                // offers a top-up.
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                CMM.current.playSoundEffect("Audio/waringEffect");
                return;
            }
            StartCoroutine(OnRefreshShopGoldenAwards());
        };
    }

    IEnumerator OnRefreshShopGoldenAwards()
    {
        RefreshGoldenAwardsWrapper wrapper = new RefreshGoldenAwardsWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;
        // The refreshed list is read from the club, so memory must be updated first.
        wrapper.syncToMemory();
        refreshItemContext(GM.current.playerClub.shopGoldenAwardsItemsContext);
        // Stopping an unfinished reload keeps only one reload coroutine running at a time.
        if (reloadItemsIEnumerator_ != null) StopCoroutine(reloadItemsIEnumerator_);
        reloadItemsIEnumerator_ = reload();
        StartCoroutine(reloadItemsIEnumerator_);
    }
}
