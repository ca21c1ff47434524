/*
 * Shows one level-recharge reward row and handles its button. loadData copies the activity entry's
 * task id, state and item group, builds the matching recharge entity, styles the button by state
 * and fills content_ with one reward prefab per group item. A click routes on the state cached by
 * the last loadData call. The claimable state sends a claim request, marks the entry complete,
 * redraws the row and opens a reward confirmation board. The readyGet state checks club level
 * against costCount, asks the server whether paying is allowed, then starts a payment whose
 * success callback reloads the parent board.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALevelRechargeItem : MonoBehaviour
{
    [SerializeField]
    private RectTransform content_;

    [SerializeField]
    private Button btn_;

    [SerializeField]
    private Text strengthText_;

    /// <summary>
    /// Looked up in OnRechargeDiamondItemClick, so OnPaySuccess depends on a payment having been
    /// started from this row.
    /// </summary>
    private PRIVORALevelRechargeBoard levelRechargeBoard_;

    private PRIVORAActiveState state_;

    private int taskId_;

    private PRIVORAItemGroup itemGroup;

    private PRIVORAAsyncActivities asyncActive_;

    private PRIVORARecharge recharge_;

    /// <summary>
    /// Created on the first payment from this row and reused by later payments.
    /// </summary>
    private PRIVORAPaymentMaskBoard paymentMaskBoard;

    private void Start()
    {
        btn_.onClick.AddListener(clcik);
    }

    public void loadData(PRIVORAAsyncActivities asyncActive)
    {
        asyncActive_ = asyncActive;
        taskId_ = asyncActive.taskId;
        state_ = asyncActive.state;
        itemGroup = asyncActive.itemGroupStr;
        // recharge_ supplies both the price label and every payment argument.
        recharge_ = PRIVORAEntityFactory.create<PRIVORARecharge>(asyncActive.rechargeId);
        Text componentInChildren = btn_.GetComponentInChildren<Text>();
        // With level 5 and costCount 8, a readyGet row falls to the last branch and gets a price
        // label on a black button. At level 8 or above it takes the third branch, which sets the
        // price but leaves the colour unchanged.
        if (state_ == PRIVORAActiveState.complete)
        {
            componentInChildren.text = "已领取";
            btn_.GetComponent<Image>().color = Color.black;
        }
        else if (state_ == PRIVORAActiveState.getted)
        {
            componentInChildren.text = "领取";
            btn_.GetComponent<Image>().color = Color.white;
        }
        else if (state_ == PRIVORAActiveState.readyGet && DFCGM.current.PRIVORAPlayerClub.level >= asyncActive_.costCount)
        {
            componentInChildren.text = "￥" + recharge_.price;
        }
        else
        {
            componentInChildren.text = "￥" + recharge_.price;
            btn_.GetComponent<Image>().color = Color.black;
        }
        // Clearing first stops the reload after a claim from stacking a second set of reward
        // icons.
        content_.PRIVORARemoveAllChildren();
        int i = 0;
        for (int itemCount = itemGroup.groupItems.Length; i < itemCount; i++)
        {
            CMM.current.ui.show<PRIVORAAccumulatedTop_UpItemGroupItem>("Prefabs/UI/Active/", content_).loadData(asyncActive.itemGroupStr.groupItems[i]);
        }
        strengthText_.text = string.Format("Lv.{0}", asyncActive.costCount);
    }

    private void clcik()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Dispatch uses state_ from the last loadData, not the live asyncActive_.state.
        if (state_ == PRIVORAActiveState.getted)
        {
            StartCoroutine(getBtn_Click());
        }
        else if (state_ == PRIVORAActiveState.complete)
        {
            readyGetBtn_Click();
        }
        else if (state_ == PRIVORAActiveState.readyGet)
        {
            cantGetBtn_Click();
        }
    }

    private void cantGetBtn_Click()
    {
        // readyGet rows below the required level also reach this method, so the level is checked
        // again before any server call.
        if (DFCGM.current.PRIVORAPlayerClub.level < asyncActive_.costCount)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("未达到充值等级"), 1.5f);
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IsCanPay());
    }

    private void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已领取该奖励"), 1.5f);
    }

    private System.Collections.IEnumerator getBtn_Click()
    {
        DFCgetLevelRechargeAwardsWrapper wrap = new DFCgetLevelRechargeAwardsWrapper();
        wrap.activityId = 26;
        wrap.taskId = taskId_;
        // On a server error nothing is updated and the row keeps its state.
        yield return StartCoroutine(wrap.sync());
        if (!wrap.hasServerError)
        {
            wrap.syncToMemory();
            // The shared entry object is changed before the redraw, so the row's later clicks take
            // the already-claimed path.
            asyncActive_.state = PRIVORAActiveState.complete;
            loadData(asyncActive_);
            PRIVORARechargeGiftItemConfirm board = CMM.current.ui.show<PRIVORARechargeGiftItemConfirm>("Prefabs/UI/Active/");
            yield return StartCoroutine(board.onLoadData(itemGroup));
        }
    }

    private System.Collections.IEnumerator IsCanPay()
    {
        PRIVORAIsCanPay wrap = new PRIVORAIsCanPay();
        yield return StartCoroutine(wrap.sync());
        if (!wrap.hasServerError)
        {
            wrap.syncToMemory();
            // A value of 1 shows the error board with the server's paycode and skips payment; any
            // other value goes on to payment.
            if (wrap.isCanPay == 1)
            {
                CMM.current.ui.show<PRIVORAServerErrorBoard>("Prefabs/Common/", CMM.current.uiPomeloErrorBoard.gameObject.transform).setCode(wrap.paycode);
            }
            else
            {
                SelectPayType();
            }
        }
    }

    protected void SelectPayType()
    {
        StartCoroutine(OnRechargeDiamondItemClick());
    }

    private void OnPay()
    {
        StartCoroutine(OnRechargeDiamondItemClick());
    }

    protected System.Collections.IEnumerator OnRechargeDiamondItemClick()
    {
        // The parent board is looked up again on every payment.
        levelRechargeBoard_ = transform.PRIVORAFindInParents<PRIVORALevelRechargeBoard>();
        if (paymentMaskBoard == null)
        {
            paymentMaskBoard = CMM.current.ui.show<PRIVORAPaymentMaskBoard>("Prefabs/UI/RechargeDiamond/", CMM.current.uiStay.gameObject.transform);
        }
        CMM.current.isPaying = true;
        // The callback is reassigned on each payment so that success is reported to the row that
        // started it.
        paymentMaskBoard.OnPaySuccess = OnPaySuccess;
        CMM.current.PRIVORAPayment(recharge_, recharge_.id.ToString(), recharge_.memo, recharge_.name, PRIVORAExchangeType.GoldCard, 0, 0);
        // The coroutine only waits one frame after starting the payment; the outcome arrives later
        // through OnPaySuccess.
        yield return new WaitForEndOfFrame();
    }

    private void OnPaySuccess()
    {
        // Records the charge with the last transaction id, then reloads the parent board, which
        // rebuilds its rows from fresh server data.
        TDGAVirtualCurrency.OnChargeSuccess(DFCGM.current.PRIVORAPlayerClub.lastOurTransId);
        levelRechargeBoard_.onload();
    }
}
