/*
 * Arena shop board that waits for the player club, syncs the arena shop from the server, then
 * initialises the shared shop board with the club's arena item list. If that first sync reports a
 * server error, the board closes itself. A refresh asks for confirmation showing the diamond cost
 * and checks that the club can pay. If it can, the shop is synced again, the item context is
 * rebuilt and the reload coroutine restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopArenaBoard : ShopBoard
{
    IEnumerator Start()
    {
        // Each frame is skipped until the player club exists, because the item list comes from it.
        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }
        var shopWrapper = new ShopWrapper();
        shopWrapper.shopType = ShopBoardType.ShopArenaBoard;
        yield return StartCoroutine(shopWrapper.sync());
        if (shopWrapper.hasServerError)
        {
            ((Transform)transform).CCClose(true);
            yield break;
        }
        // init runs only after syncToMemory, and it reads the club's arena item list.
        shopWrapper.syncToMemory();
        init(GM.current.playerClub.shopArenaItemsContext, ShopBoardType.ShopArenaBoard, ShopItemType.ShopArenaItem);
    }

    private void OnRefresh()
    {
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("你要花费{0}钻石刷新商店吗?"), GM.current.playerClub.refreshCurrencyShop), "")
            .OnConfirm = () =>
            {
                // The diamond check runs before any server call. A shortfall shows the currency
                // prompt and a warning sound instead of refreshing.
                if (!GM.current.playerClub.canPay(ClassType.Diamond, GM.current.playerClub.refreshCurrencyShop))
                {
                    CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                    CMM.current.playSoundEffect("Audio/waringEffect");
                }
                else
                {
                    StartCoroutine(OnRefreshShopArena());
                }
            };
    }

    IEnumerator OnRefreshShopArena()
    {
        var refreshShopWrapper = new RefreshShopWrapper();
        refreshShopWrapper.shopType = ShopBoardType.ShopArenaBoard;
        yield return StartCoroutine(refreshShopWrapper.sync());
        if (refreshShopWrapper.hasServerError)
        {
            yield break;
        }
        refreshShopWrapper.syncToMemory();
        refreshItemContext(GM.current.playerClub.shopArenaItemsContext);
        // Any running reload is stopped before a new one starts, so only one reload coroutine
        // fills the list at a time.
        if (reloadItemsIEnumerator_ != null)
        {
            StopCoroutine(reloadItemsIEnumerator_);
        }

        reloadItemsIEnumerator_ = reload();

        StartCoroutine(reloadItemsIEnumerator_);
    }
}
