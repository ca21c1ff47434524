/*
 * VIP-gated gift panel. load stores the activity data and lists its reward items; Click must come
 * after load, as it reads that stored data. Click treats costCount as the required VIP level and
 * rechargeId as the diamond price, checking the VIP level first. Only when both checks pass does
 * it start getBtn_Click. That coroutine claims the award, then opens a confirm dialog under the
 * parent board, and closes this panel only after the dialog has loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAZhiChong : MonoBehaviour
{
    [SerializeField]
    protected RectTransform ContentTrans_;
    [SerializeField]
    protected Text VipText_;
    [SerializeField]
    protected Text BtnText_;
    [SerializeField]
    protected Button Buy_;
    [SerializeField]
    protected Button Close_Btn;
    private PRIVORAAsyncActivities asyncEveryDayRecharge_;
    private void Start()
    {
        Buy_.onClick.AddListener(Click);
        Close_Btn.onClick.AddListener(CloseClick);
    }

    public void CloseClick()
    {
        DestroyObject(gameObject);
    }

    public void load(PRIVORAAsyncActivities asyncEveryDayRecharge)
    {
        asyncEveryDayRecharge_ = asyncEveryDayRecharge;
        UIDFCExtend.PRIVORARemoveAllChildren(ContentTrans_);
        // Clears old children first, so calling load again replaces the list instead of appending,
        // with one PRIVORAOneYuanItem per group item.
        for (int i=0;i< asyncEveryDayRecharge.itemGroupStr.groupItems.Length;i++)
        {
            PRIVORAItemGroupItem data = asyncEveryDayRecharge.itemGroupStr.groupItems[i];
            CMM.current.ui.show<PRIVORAOneYuanItem>("Prefabs/UI/Active/", ContentTrans_).loadData(data);
        }
        // The button shows rechargeId, the same number Click compares against the player's
        // diamonds.
        BtnText_.text = asyncEveryDayRecharge.rechargeId.ToString();
        VipText_.text = string.Format(DFCI.DFClocalize("VIP{0}以上可购买超值礼包"), asyncEveryDayRecharge.costCount);
    }

    private void Click()
    {
        // The VIP check comes before the diamond check, so a player short on both sees only the
        // VIP message.
        if (DFCGM.current.PRIVORAPlayerClub.vipLevel < asyncEveryDayRecharge_.costCount)
        {
            CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, string.Format(DFCI.DFClocalize("VIP{0}及以上才可购买！前往充值？"), asyncEveryDayRecharge_.costCount));
            return;
        }

        if (DFCGM.current.PRIVORAPlayerClub.diamond < asyncEveryDayRecharge_.rechargeId)
        {
            CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, DFCI.DFClocalize("钻石不足！前往充值？"));
            return;
        }
        StartCoroutine(getBtn_Click());
    }
    IEnumerator getBtn_Click()
    {
        var btn = new DFCgetPaymentEveryDayAwardsWrapper();
        // activityId is fixed at 2 for this request, and only taskId comes from the loaded data.
        btn.activityId = 2;
        btn.taskId = asyncEveryDayRecharge_.taskId;
        yield return StartCoroutine(btn.sync());
        if (btn.hasServerError)
        {
            yield break;
        }
        btn.syncToMemory();
        // Expects a PRIVORARechargeGiftBoard parent; the confirm dialog goes under it.
        PRIVORARechargeGiftBoard parentItemGroup = GetComponentInParent<PRIVORARechargeGiftBoard>();
        parentItemGroup.closeFx();

        PRIVORARechargeGiftItemConfirm confirm = CMM.current.ui.show<PRIVORARechargeGiftItemConfirm>("Prefabs/UI/Active/", parentItemGroup.transform);
        // Waits for the confirm dialog to finish loading the claimed items before this panel is
        // closed on the next line.
        yield return StartCoroutine(confirm.onLoadData(btn.itemGroupStr));
        UIDFCExtend.PRIVORAClose(transform,true);
    }


}
