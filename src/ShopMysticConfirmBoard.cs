/*
 * Confirm board for mystic entries. It gates buying on the VIP level from constant row 1 and sends
 * the mystic buy request after the base purchase step, then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ShopMysticConfirmBoard : ShopConfirmBoard
{
    protected override bool VipCheck()
    {
        ConstData data = CCEntityFactory.create<ConstData>(1);
        // A missing constant row refuses the purchase.
        if(data == null)
        {
            CMM.current.ui.showSingletonMessage(l.localize("表数据为空"),1.5f);
            return false;
        }

        // An equal level passes: with a required level of 5, VIP 5 may buy and VIP 4 is refused.
        if (GM.current.playerClub.vipLevel < data.shopMysticVipLv)
        {
            CMM.current.ui.showSingletonMessage(l.localize($"VIP等级达到{data.shopMysticVipLv}级后可购买！"), 1.5f);
            return false;
        }

        return true;
    }

    protected override IEnumerator OnBuy()
    {
        yield return StartCoroutine(base.OnBuy());

        var wrapper = new BuyShopMysticWrapper();

        wrapper.shopMysticId = itemsContext_.id;

        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        yield return StartCoroutine(OnBuyEnd());

        DestroyImmediate(transform.gameObject);
    }
}
