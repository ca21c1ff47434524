/*
 * Draws one recharge reward tier and handles its button. loadData, called by RechargeGiftBoard
 * with the tier's position, stores the tier's state, task id and item group. It also shows the
 * avatar and number for that position and enables one of three button images by state, adding an
 * upgrade effect when the state is getted. Clicks route on the stored state: a bought tier shows a
 * message, and an unmet one opens a recharge panel under the parent board. getBtn_Click claims on
 * the server, clears the board's effects, redraws with the getted state and shows the granted
 * items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单次充值达成额度
/// </summary>
public class RechargeGiftItem : CCMaskBehaviour
{
    [SerializeField]
    protected Text limitText_;
    [SerializeField]
    protected Text diamondText_;
    [SerializeField]
    protected Image VipText_;
    [SerializeField]
    protected Button rechargeButton_;
    [SerializeField]
    protected Text[] numText_;
    [SerializeField]
    protected Transform fxTransfrom_;
    [SerializeField]
    private Image[] avater_;
    [SerializeField]
    private Image[] btnTextImage_;

    ActiveState state_;
    ItemGroup itemGroup_;
    int taskId_;
    private AsyncActivities asyncEveryDayRecharge_;
    int index;

    private void Awake()
    {
        // Every avatar and number starts hidden, so only the one picked by loadData's index shows.
        // numText_ must be at least as long as avater_.
        for (int i = 0; i < avater_.Length; i++)
        {
            avater_[i].gameObject.SetActive(false);
            numText_[i].gameObject.SetActive(false);
        }
    }

    public void loadData(AsyncActivities asyncEveryDayRecharge,int i)
    {
        index = i;
        asyncEveryDayRecharge_ = asyncEveryDayRecharge;
        diamondText_.text = asyncEveryDayRecharge.rechargeId.ToString();
        VipText_.sprite = CMM.current.ui.createSprite<VIPLevel>(asyncEveryDayRecharge.costCount);
        itemGroup_ = asyncEveryDayRecharge.itemGroupStr;
        state_ = asyncEveryDayRecharge.state;
        taskId_ = asyncEveryDayRecharge.taskId;

        // i must be a valid index into both arrays; for example, the third tier (i = 2) needs
        // three entries in each.
        avater_[i].gameObject.SetActive(true);
        numText_[i].gameObject.SetActive(true);

        // btnTextImage_ needs at least three entries. Index 0 is the bought look, 1 is getted and
        // 2 is notGet.
        if (state_ == ActiveState.complete)
        {
            btnTextImage_[0].enabled = true;
            btnTextImage_[1].enabled = false;
            btnTextImage_[2].enabled = false;
        }
        else if (state_ == ActiveState.getted)
        {
            btnTextImage_[0].enabled = false;
            btnTextImage_[1].enabled = true;
            btnTextImage_[2].enabled = false;
      
            CMM.current.ui.show<StepUpgradeFX>(fxTransfrom_);
        }
        else if (state_ == ActiveState.notGet)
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

    void show()
    {
        CMM.current.ui.show<ShowPackageConfirm>().loadData(itemGroup_);
    }

    void click()
    {
        // The getted state matches no branch here and only plays the sound.
        if (state_ == ActiveState.complete)
        {
            readyGetBtn_Click();
        }
        else if (state_ == ActiveState.notGet)
        {
            rechargeBtn_Click();
        }
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    void rechargeBtn_Click()
    {
        RechargeGiftBoard board = GetComponentInParent<RechargeGiftBoard>();
        // The recharge panel is parented under the board and receives the whole tier entry.
        CMM.current.ui.show<ZhiChong>(board.transform).load(asyncEveryDayRecharge_);
    }

    void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(l.localize("今日已购买"),1.5f);
    }

    IEnumerator getBtn_Click()
    {
        getPaymentEveryDayAwardsWrapper activity = new getPaymentEveryDayAwardsWrapper();
        activity.activityId = WrapperBase.EVERY_DAY_RECHARGE_REACH;
        activity.taskId = taskId_;

        yield return StartCoroutine(activity.sync());
        if (activity.hasServerError)
        {
            yield break;
        }
        activity.syncToMemory();
        RechargeGiftBoard parent = GetComponentInParent<RechargeGiftBoard>();
        parent.closeFx();

        asyncEveryDayRecharge_.state = ActiveState.getted;
        loadData(asyncEveryDayRecharge_, index);

        RechargeGiftItemConfirm itemConfirm = CMM.current.ui.show<RechargeGiftItemConfirm>(parent.transform);
        yield return StartCoroutine(itemConfirm.onLoadData(activity.itemGroupStr));
    }

}
