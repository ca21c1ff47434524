/*
 * Runs the rich shop board. On start it shows the VIP level needed to buy and syncs the rich shop
 * from the server. It then builds its items from the player club's rich item context; a server
 * error closes the board instead. A refresh costs diamonds. Once it is confirmed and affordable,
 * the board re-syncs, refreshes the context and restarts the reload coroutine.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ShopRichBoard : ShopBoard{

    [SerializeField]
    protected Image Vip_;

    //刷新商店
    IEnumerator Start(){
        yield return new WaitForEndOfFrame();

        if (GM.current.playerClub != null) {
            // Row 1 of the constant data holds the VIP level. If that row is missing, the icon is
            // left as it is and the sync still runs.
            ConstData constData = CCEntityFactory.create<ConstData>(1);
            if (constData != null) {
                Vip_.sprite = CMM.current.ui.createSprite<VIPLevel>(constData.shopRichOpenVipLv);
            }
      
            var sw = new ShopRichWrapper();
            yield return StartCoroutine(sw.sync());
            if (sw.hasServerError) {
                UIExtend.CCClose(transform,true);
                yield break;
            } else {
                sw.syncToMemory();
                init(GM.current.playerClub.shopRichItemsContext, ShopBoardType.ShopRichBoard, ShopItemType.ShopRichItem);

                // The label always names 21:00. At 20:00 it reads today; from 21:00 on it reads
                // the next evening.
                var newstr = "21";
                var now = DateTime.Now;
                string immediately = "今日";
                if (now.Hour >= 21) {
                    immediately = "明晚";
                }
                string RefreshTime = "下次自动刷新时间：" + immediately + newstr + "点";
                refreshNextTimeText.text = RefreshTime;
            }
        }
    }

    private void OnRefresh() {
        var str = l.localize("你要花费{0}钻石刷新商店吗?");
        // The cost shown and checked here is the same refreshCurrencyShop value that the normal
        // board charges in gold.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(str, GM.current.playerClub.refreshCurrencyShop), "").OnConfirm = delegate () {
            if (!GM.current.playerClub.canPay(ClassType.Diamond, GM.current.playerClub.refreshCurrencyShop)) {

                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
                CMM.current.playSoundEffect("Audio/waringEffect");
                return;
            }
            StartCoroutine(OnRefreshShopRich());
        };

    }

    IEnumerator OnRefreshShopRich() {
        //刷新商店相关接口
        var sw = new RefreshShopRichWrapper();
        yield return StartCoroutine(sw.sync());
        if (sw.hasServerError) {
            yield break;
        } else {
            sw.syncToMemory();
            refreshItemContext(GM.current.playerClub.shopRichItemsContext);

            // Stopping the previous reload keeps only one reload coroutine running at a time.
            if (reloadItemsIEnumerator_ != null) {
                StopCoroutine(reloadItemsIEnumerator_);
            }
            reloadItemsIEnumerator_ = reload();
            StartCoroutine(reloadItemsIEnumerator_);
        }
    }

    void Update(){

    }
}
