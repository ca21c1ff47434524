/*
 * Shows a VIP-gated gift pack bought with diamonds. load fills the item grid from the activity's
 * group items, puts rechargeId on the button as the price and puts costCount in the VIP text.
 * Click checks the VIP level, then the diamonds, and opens a top-up prompt on either shortfall.
 * Otherwise a server request claims the pack; on success the parent RechargeGiftBoard's effect
 * closes, a confirmation of the received items is shown in it, and this panel closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Numerics;
using LitJson;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

public class ZhiChong : MonoBehaviour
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

    private AsyncActivities asyncEveryDayRecharge_;

    void Start()
    {
        Buy_.onClick.AddListener(Click);
        Close_Btn.onClick.AddListener(CloseClick);
    }

    public void CloseClick()
    {
        DestroyObject(gameObject);
    }

    public void load(AsyncActivities asyncEveryDayRecharge)
    {
        asyncEveryDayRecharge_ = asyncEveryDayRecharge;
        ContentTrans_.CCRemoveAllChildren();
        for (int i = 0, count = asyncEveryDayRecharge.itemGroupStr.groupItems.Length; i < count; i++)
        {
            ItemGroupItem  groupItems = asyncEveryDayRecharge.itemGroupStr.groupItems[i];
            CMM.current.ui.show<OneYuanItem>(ContentTrans_).loadData(groupItems);
        }
        BtnText_.text = asyncEveryDayRecharge.rechargeId.ToString();
        VipText_.text = string.Format(l.localize("VIP{0}以上可购买超值礼包"), asyncEveryDayRecharge.costCount);
    }

    void Click()
    {
        // Both limits reuse fields of the activity: costCount is the VIP level needed and
        // rechargeId the diamond price, so VIP 3 with costCount 4 stops here.
        if (GM.current.playerClub.vipLevel < asyncEveryDayRecharge_.costCount)
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, string.Format(l.localize("VIP{0}及以上才可购买！前往充值？"), asyncEveryDayRecharge_.costCount));
            return;
        }
        if (GM.current.playerClub.diamond < asyncEveryDayRecharge_.rechargeId)
        {
            CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Diamond, "钻石不足！前往充值？");
            return;
        }
        StartCoroutine(getBtn_Click());
    }

    IEnumerator getBtn_Click()
    {
        var task = new getPaymentEveryDayAwardsWrapper();
        // activityId is fixed to 2 for this request, and taskId comes from the loaded activity.
        task.activityId = 2;
        task.taskId = asyncEveryDayRecharge_.taskId;
        yield return StartCoroutine(task.sync());
        // On a server error the panel stays open and nothing is written to memory.
        if (task.hasServerError)
            yield break;
        task.syncToMemory();
        var board = GetComponentInParent<RechargeGiftBoard>();
        board.closeFx();
        var confirmBoard = CMM.current.ui.show<RechargeGiftItemConfirm>(board.transform);
        // The confirmation finishes loading before this panel closes.
        yield return StartCoroutine(confirmBoard.onLoadData(task.itemGroupStr));
        transform.CCClose(true);
    }
}
