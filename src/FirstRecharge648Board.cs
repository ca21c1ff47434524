/*
 * Shows a first-recharge reward panel whose look and click behaviour follow a state fetched from
 * the server. Enabling the board starts received(), which syncs the status, stores it in state_
 * and then calls load() to toggle the images and effects. click() uses the same state_ to choose
 * one of three paths: a notice that the reward is already taken, a server claim followed by a
 * confirm popup, or opening the recharge board. Because click() reads the state from the last
 * completed fetch, a tap before any fetch returns acts on the field's default value.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FirstRecharge648Board : MonoBehaviour
{
    //领取点击按钮
    [SerializeField]
    protected Button getBtn_;
    //领取图标
    [SerializeField]
    protected Image getImage_;
    //充值图标
    [SerializeField]
    protected Image rechargeImage_;
    //已完成充值图标
    [SerializeField]
    protected Image completeImage_;
    [SerializeField]
    protected GameObject fx_;
    [SerializeField]
    protected GameObject shouzhiFx_;

    //步数：第一次，第二次
    private int step_;
    //充值状态
    private ActiveState state_;

    void Awake()
    {
    }

    /// <summary>
    /// On the first activation OnEnable runs before Start, so the status request is already under
    /// way when these images are hidden; load() later decides which one is shown.
    /// </summary>
    void Start()
    {
        if (rechargeImage_ != null)
        {
            rechargeImage_.gameObject.SetActive(false);
        }
        if (completeImage_ != null)
        {
            completeImage_.gameObject.SetActive(false);
        }
        if (getImage_ != null)
        {
            getImage_.gameObject.SetActive(false);
        }
        // The listener is added in Start, which runs once, so disabling and enabling the board
        // again does not add a second handler.
        getBtn_.onClick.AddListener(click);
    }

    void OnEnable()
    {
        onload();
    }

    private void load()
    {
        // Each state shows at most one of the three images; shouzhiFx_ appears only in the
        // recharge state, while fx_ appears in both the claimable and recharge states. A state
        // outside these three leaves every object as it was.
        if (state_ == ActiveState.complete)
        {
            if (rechargeImage_ != null)
            {
                rechargeImage_.gameObject.SetActive(false);
            }
            if (completeImage_ != null)
            {
                completeImage_.gameObject.SetActive(true);
            }
            if (getImage_ != null)
            {
                getImage_.gameObject.SetActive(false);
            }
            if (shouzhiFx_ != null)
            {
                shouzhiFx_.SetActive(false);
            }
            if (fx_ != null)
            {
                fx_.SetActive(false);
            }
        }
        //领取按钮和领取图标
        else if (state_ == ActiveState.getted)
        {
            if (rechargeImage_ != null)
            {
                rechargeImage_.gameObject.SetActive(false);
            }
            if (completeImage_ != null)
            {
                completeImage_.gameObject.SetActive(false);
            }
            if (getImage_ != null)
            {
                getImage_.gameObject.SetActive(true);
            }
            if (shouzhiFx_ != null)
            {
                shouzhiFx_.SetActive(false);
            }
            if (fx_ != null)
            {
                fx_.SetActive(true);
            }
        }
        else if (state_ == ActiveState.recharge)
        {
            //充值按钮和充值图标
            if (rechargeImage_ != null)
            {
                rechargeImage_.gameObject.SetActive(true);
            }
            if (completeImage_ != null)
            {
                completeImage_.gameObject.SetActive(false);
            }
            if (getImage_ != null)
            {
                getImage_.gameObject.SetActive(false);
            }
            if (shouzhiFx_ != null)
            {
                shouzhiFx_.SetActive(true);
            }
            if (fx_ != null)
            {
                fx_.SetActive(true);
            }
        }
    }

    private void click()
    {
        // The sound plays after whichever branch runs, even when state_ matches none of them.
        if (state_ == ActiveState.complete)
        {
            readyGetBtn_Click();
        }
        else if (state_ == ActiveState.getted)
        {
            StartCoroutine(getBtn_Click());
        }
        else if (state_ == ActiveState.recharge)
        {
            rechargeBtn_Click();
        }

        CMM.current.playSoundEffect("Audio/hitButton");
    }

    private void rechargeBtn_Click()
    {

        RechargeDiamondBoard boardCtrl = CMM.current.ui.show<RechargeDiamondBoard>();
        boardCtrl.SetActiveFx();
        // After opening the recharge board, this looks up the hierarchy for an enclosing
        // AllActivityBoard and closes it; if there is none, only the recharge board opens.
        AllActivityBoard board = this.CCFindInParents<AllActivityBoard>();
        if (board != null)
            board.transform.CCClose();
    }

    private void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(l.localize("已领取该奖励"), 1.5f);
     }

    private IEnumerator getBtn_Click()
    {
        // If the server reports an error, the coroutine stops before memory is updated or any
        // popup is shown.
        getPaymentFirstAwards648Wrapper wrapper = new getPaymentFirstAwards648Wrapper();
        wrapper.activityId = ActiveType.FirstRecharge648;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // The confirm popup is opened under this board's transform and gets the item group string
        // returned by the claim, together with step_.
        CMM.current.ui.show<FirstRechargeItemConfirm>(transform).loadData(wrapper.itemGroupStr,step_);

        // Only the highlight effect is turned off here; the images keep their state until the next
        // fetch calls load().
        fx_.SetActive(false);
    }

    private IEnumerator received()
    {
        PaymentForFirs648tWrapper wrapper = new PaymentForFirs648tWrapper();
        wrapper.activityId = ActiveType.FirstRecharge648;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        // The server's integer is cast straight to ActiveState, so the server's values must match
        // the enum's values.
        state_ = (ActiveState)wrapper.state;
        if (state_ == ActiveState.complete)
        {
            // The global notification flag is cleared only when the reward is complete; other
            // states leave it unchanged.
            CCGlobalVariable.notifyFirstRecharge648 = false;
        }

        load();
    }

    /// <summary>
    /// Public so other code can force a refresh; each call starts a separate fetch, and each fetch
    /// ends with its own load().
    /// </summary>
    public void onload()
	{
        StartCoroutine(received());
    }
}
