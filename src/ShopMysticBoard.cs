/*
 * Mystic shop board. Start sets the VIP badge from constant row 1, waits until the player club
 * exists, fetches the mystic shop, fills the board and shows when the next automatic refresh
 * happens; a server error closes it. OnRefresh confirms the diamond cost and, if the club can pay,
 * requests a refresh and restarts the item reload; otherwise it opens the currency prompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopMysticBoard : ShopBoard
{
	[SerializeField] protected Image Vip_;
    // Use this for initialization
    private IEnumerator Start()
    {
        // If the row is missing, the badge keeps its current sprite.
        ConstData data = CCEntityFactory.create<ConstData>(1);
        if(data != null)
        {
            Vip_.sprite = CMM.current.ui.createSprite<VIPLevel>((int)data.shopMysticVipLv);
        }
        while (true)
        {
            if (GM.current.playerClub != null)
            {
                var wrapper = new ShopMysticWrapper();

                yield return StartCoroutine(wrapper.sync());

                if (wrapper.hasServerError)
                {
                    UIExtend.CCClose(transform, true);
                    yield break;
                }

                wrapper.syncToMemory();

                init(
                    GM.current.playerClub.shopMysticItemsContext,
                    ShopBoardType.ShopMysticBoard,
                    ShopItemType.ShopMysticItem
                );

                // The refresh hour is fixed at 21. From 21:00 local time the text names tomorrow
                // night, before that today; at 22:30, for example, it reads tomorrow night at 21.
                string refreshHour = "21";
                string time = DateTime.Now.Hour >= 21 ? "明晚":"今日";
                string nextRefreshTime = "下次自动刷新时间：" +time+ refreshHour + "点";
                refreshNextTimeText.text = nextRefreshTime;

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
            if (!GM.current.playerClub.canPay(ClassType.Diamond, GM.current.playerClub.refreshCurrencyShop))
            {
                // Unlike the league board, a shortfall opens the diamond top-up prompt instead of
                // a brief message.
                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                CMM.current.playSoundEffect("Audio/waringEffect");
                return;
            }
            StartCoroutine(OnRefreshShopMystic());

        };

    }


    private IEnumerator OnRefreshShopMystic()
    {
        var wrapper = new RefreshShopMysticWrapper();

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        refreshItemContext(GM.current.playerClub.shopMysticItemsContext);

        // Only one reload coroutine runs at a time; the previous one is stopped first.
        if (reloadItemsIEnumerator_ != null)
        {
            StopCoroutine(reloadItemsIEnumerator_);
        }

        reloadItemsIEnumerator_ = reload();

        StartCoroutine(reloadItemsIEnumerator_);
    }


    private void Update()
    {
    }
}
