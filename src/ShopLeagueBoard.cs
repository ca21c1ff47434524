/*
 * League shop board. Start waits frame by frame until the player club exists, fetches the league
 * shop and fills the board from the club's league items; a server error closes the board.
 * OnRefresh asks the player to confirm the diamond cost, checks that the club can pay, then
 * requests a refresh and reloads the items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopLeagueBoard : ShopBoard
{
    // Use this for initialization
    private IEnumerator Start()
    {
        // Polling each frame covers the board opening before the player club has loaded.
        while (true)
        {
            if (GM.current.playerClub != null)
            {
                var wrapper = new ShopLeagueWrapper();

                yield return StartCoroutine(wrapper.sync());

                if (wrapper.hasServerError)
                {
                    UIExtend.CCClose(transform, true);
                    yield break;
                }

                wrapper.syncToMemory();

                init(
                    GM.current.playerClub.shopLeagueItemsContext,
                    ShopBoardType.ShopLeagueBoard,
                    ShopItemType.ShopLeagueItem
                );

                yield break;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    private void OnRefresh()
    {
        var unReadConfirm = CMM.current.ui.show<ConfirmBoard>(
            "Prefabs/UI/DynamicReading/",
            string.Format(l.localize("你要花费{0}钻石刷新商店吗?"), GM.current.playerClub.refreshCurrencyShop),
            ""
        );
        unReadConfirm.OnConfirm = delegate()
        {
            // If the club is short of diamonds, a message and warning sound are shown and no
            // request is sent.
            if (!GM.current.playerClub.canPay(ClassType.Diamond, GM.current.playerClub.refreshCurrencyShop))
            {
                CMM.current.ui.showSingletonMessage(string.Format(l.localize("钻石不足!")), 1.5f);
                CMM.current.playSoundEffect("Audio/waringEffect");
                return;
            }
            StartCoroutine(OnRefreshShopLeague());

        };

    }

    private IEnumerator OnRefreshShopLeague()
    {
        var wrapper = new RefreshShopLeagueWrapper();

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        refreshItemContext(GM.current.playerClub.shopLeagueItemsContext);

        // Stopping the running reload first keeps two reloads from filling the list at once.
        if (reloadItemsIEnumerator_ != null)
        {
            StopCoroutine(reloadItemsIEnumerator_);
        }

        reloadItemsIEnumerator_ = reload();

        StartCoroutine(reloadItemsIEnumerator_);
    }
}
