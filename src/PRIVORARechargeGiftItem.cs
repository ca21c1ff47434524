/*
 * Displays one step of the recharge gift activity. The diamond label shows the step's rechargeId,
 * and the VIP image comes from costCount. The row reveals only the reward slot at its own index
 * and marks its state with one of three button images. Tapping a completed step shows an "already
 * bought today" message, while an undone step opens the purchase panel on the enclosing board.
 * getBtn_Click claims the award, marks the step as received, redraws the row and waits for the
 * reward popup to finish loading.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORARechargeGiftItem : PRIVORAMaskBehaviour
{
    [SerializeField] protected Text limitText_;
    [SerializeField] protected Text diamondText_;
    [SerializeField] protected Image VipText_;
    [SerializeField] protected Button rechargeButton_;
    [SerializeField] protected Transform fxTransfrom_;

    [SerializeField] private Image[] avater_;
    [SerializeField] protected Text[] numText_;

    [SerializeField] private Image[] btnTextImage_;

    private PRIVORAActiveState state_;
    private PRIVORAItemGroup itemGroup_;
    private int taskId_;


    private PRIVORAAsyncActivities asyncEveryDayRecharge_;
    private int index;

    void Awake()
    {
        // Every slot starts hidden, and loadData later reveals one. numText_ must have at least as
        // many entries as avater_.
        for (int i = 0; i < avater_.Length; i++)
        {
            avater_[i].gameObject.SetActive(false);
            numText_[i].gameObject.SetActive(false);
        }
    }
    public void loadData(PRIVORAAsyncActivities asyncEveryDayRecharge, int i)
    {
        index = i;
        asyncEveryDayRecharge_ = asyncEveryDayRecharge;
        diamondText_.text = asyncEveryDayRecharge.rechargeId.ToString();
        VipText_.sprite = CMM.current.ui.createSprite<DFCVIPLevel>(asyncEveryDayRecharge.costCount);
        itemGroup_ = asyncEveryDayRecharge.itemGroupStr;
        state_ = asyncEveryDayRecharge.state;
        taskId_ = asyncEveryDayRecharge.taskId;
        // i must be a valid index into both arrays. For example, the third step (i = 2) shows only
        // avater_[2] and numText_[2].
        avater_[i].gameObject.SetActive(true);
        numText_[i].gameObject.SetActive(true);
        // btnTextImage_ needs three entries: index 0 is complete, 1 is received, and 2 is undone.
        // Any other state leaves them unchanged.
        if (state_ == PRIVORAActiveState.complete)
        {
            btnTextImage_[0].enabled = true;
            btnTextImage_[1].enabled = false;
            btnTextImage_[2].enabled = false;
            return;
        }
        if (state_ == PRIVORAActiveState.getted)
        {
            btnTextImage_[0].enabled = false;
            btnTextImage_[1].enabled = true;
            btnTextImage_[2].enabled = false;
            return;
        }
        if (state_ == PRIVORAActiveState.undone)
        {
            btnTextImage_[0].enabled = false;
            btnTextImage_[1].enabled = false;
            btnTextImage_[2].enabled = true;
        }
    }
    void Start()
    {
        rechargeButton_.onClick.AddListener(click);
    }
    private void click()
    {
        // A received step triggers no action, and every state still plays the button sound after
        // the check.
        if (state_ == PRIVORAActiveState.complete)
        {
            readyGetBtn_Click();
        }
        else if (state_ != PRIVORAActiveState.getted && state_ == PRIVORAActiveState.undone)
        {
            rechargeBtn_Click();
        }
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    private void rechargeBtn_Click()
    {
        // The purchase panel is placed under the nearest board rather than under this row, so it
        // is not a child of the row list the board clears.
        var gift = transform.GetComponentInParent<PRIVORARechargeGiftBoard>();
        CMM.current.ui.show<PRIVORAZhiChong>("Prefabs/UI/Active/", gift.transform).load(asyncEveryDayRecharge_);
    }
    private void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("今日已购买"),1.5f);      
    }
    private IEnumerator getBtn_Click()
    {
        var act = new DFCgetPaymentEveryDayAwardsWrapper();
        act.activityId = 2;
        act.taskId = taskId_;
        yield return StartCoroutine(act.sync());
        if (act.hasServerError)
        {
            yield break;
        }
        act.syncToMemory();
        var gift = transform.GetComponentInParent<PRIVORARechargeGiftBoard>();
        gift.closeFx();
        // The local state is updated before redrawing so that the button shows the received image
        // without refetching.
        asyncEveryDayRecharge_.state = PRIVORAActiveState.getted;
        loadData(asyncEveryDayRecharge_, index);
        var confirm = CMM.current.ui.show<PRIVORARechargeGiftItemConfirm>("Prefabs/UI/Active/", gift.transform);
        // The claimed item group is handed to the popup, and the coroutine waits until every
        // reward entry has loaded.
        yield return StartCoroutine(confirm.onLoadData(act.itemGroupStr));
        yield break;
    }
}
