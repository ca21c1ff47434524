/*
 * Runs the normal shop board. On start it waits a frame, syncs the shop from the server and builds
 * its items from the player club's normal item context; a server error closes the board instead. A
 * refresh asks for confirmation and checks the gold cost. It then re-syncs, refreshes the item
 * context and restarts the reload coroutine. The next-refresh label is worked out from the local
 * clock.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public  class ShopNormalBoard : ShopBoard{        
    
    //刷新商店
    IEnumerator Start(){
        yield return new WaitForEndOfFrame();

        if (GM.current.playerClub != null) {
            var sw = new ShopNormalWrapper();
            yield return StartCoroutine(sw.sync());
            if (sw.hasServerError) {
                // The input panel is shown again only when the manager objects exist and the
                // loaded scene index is 4.
                if (GM.current != null && GM.current.im != null && Application.loadedLevel == 4) {
                    GM.current.im.showPanel = true;
                }
                UIExtend.CCClose(transform,true);
                yield break;
            } else {
                sw.syncToMemory();
                init(GM.current.playerClub.shopNormalItemsContext, ShopBoardType.ShopNormalBoard, ShopItemType.ShopNormalItem);
            }               
        }
    }
  
    private void OnRefresh() {
        CMM.current.playSoundEffect("Audio/hitButton");

        var str = l.localize("你要花费{0}金币刷新商店吗?");

        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(str, GM.current.playerClub.refreshCurrencyShop), "").OnConfirm = delegate () {
            if (!GM.current.playerClub.canPay(ClassType.Money, GM.current.playerClub.refreshCurrencyShop)) {

                CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Money, string.Format(l.localize("金币不足！使用点金手？")));
                       CMM.current.playSoundEffect("Audio/waringEffect");   
                return;
            }
            CMM.current.playSoundEffect("Audio/hitButton");

            StartCoroutine(OnRefreshShopNormal());
        };

    }

    IEnumerator OnRefreshShopNormal() {
        //刷新商店相关接口
        var sw = new RefreshShopNormalWrapper();
        yield return StartCoroutine(sw.sync());
        if (sw.hasServerError) {
            yield break;
        } else {
            sw.syncToMemory();
            refreshItemContext(GM.current.playerClub.shopNormalItemsContext);

            // Stopping the previous reload keeps only one reload coroutine running when refreshes
            // overlap.
            if (reloadItemsIEnumerator_ != null) {
                StopCoroutine(reloadItemsIEnumerator_);
            }
            reloadItemsIEnumerator_ = reload();
            StartCoroutine(reloadItemsIEnumerator_);
        }
    }

    protected override string calculateNextRefreshTime()    {



        // Picks the next of the fixed hours 9, 12, 18 and 21. At 14:30 the hour-12 branch gives
        // 18. Before 9:00, and from 21:00 on, the value stays 9.
        string timeStr = "9";
        DateTime now = DateTime.Now;
        if (now.Hour >= 21) {
            timeStr = "9";
        } else if (now.Hour >= 18) {
            timeStr = "21";
        } else if (now.Hour >= 12) {
            timeStr = "18";
        } else if (now.Hour >= 9) {
            timeStr = "12";
        }
        var ret = "下次自动刷新时间：今日" + timeStr + "点";
        return ret;
    }
   
}
