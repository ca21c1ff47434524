/*
 * Confirm board for rich-shop purchases. Buying depends on the player's VIP level, compared with
 * the threshold in row 1 of the constant data. The buy request sends the item id and closes the
 * board on a server error.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using System.Collections;
using System.Collections.Generic;

public class ShopRichConfirmBoard : ShopConfirmBoard{
    /// <summary>
    /// Missing constant data blocks the purchase. With a threshold of 5, VIP level 4 is refused and
    /// level 5 passes.
    /// </summary>
    protected override bool VipCheck(){ 
        ConstData constData = CCEntityFactory.create<ConstData>(1);
        if(constData == null)
        {
            CMM.current.ui.showSingletonMessage(l.localize("表数据为空"), 1.5f);
            return false;
        }

        if (GM.current.playerClub.vipLevel < constData.shopRichOpenVipLv) {
            CMM.current.ui.showSingletonMessage(l.localize(string.Format("VIP等级达到{0}级后可购买！", constData.shopRichOpenVipLv)), 1.5f);
            return false;
        }
        return true;
    }

    protected override IEnumerator OnBuy(){
        yield return StartCoroutine(base.OnBuy());

        var bw = new BuyShopRichWrapper();
        bw.shopRichId = itemsContext_.id;
        yield return StartCoroutine(bw.sync());
        if (bw.hasServerError) {
            UIExtend.CCClose(transform,true);
            yield break;
        } else {
            bw.syncToMemory();

            yield return StartCoroutine(OnBuyEnd());            
            DestroyImmediate(transform.gameObject);
        }

    }
}
