/*
 * Shows one reward row of an activity board. LoadData fills the row from a step (its name, the
 * button look and the reward icons) and stores the category and the parent board. A receive click
 * is filtered by state, and then the category pair picks one of six claim coroutines. Each
 * coroutine sends a request wrapper, waits for sync(), and on success stores the reply and calls
 * showResult. showResult shows the granted items and asks the parent board to show the same
 * category again. The isClick flag is shared by all these paths and blocks further claims until
 * one of them clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励面板中的单个子项
/// </summary>
public class DFCQQGameRewardItem : MonoBehaviour
{
    [SerializeField]
    protected Text nameText;//活动名称

    [SerializeField]
    private RectTransform content_;//奖励物品的容器

    [SerializeField]
    private Button btnReceive_;//领取按钮
    /// <summary>
    /// LoadData uses index 0 for the normal look and index 1 for the complete state, so at least
    /// two sprites must be assigned.
    /// </summary>
    [SerializeField]
    protected Sprite[] btnReceiveSprite_;

    [SerializeField]
    private Button btnRecharge_;
    /// <summary>
    /// Indexed by how far step.state lies past PRIVORAActiveState.over, so entry 0 belongs to over
    /// itself and the array needs one entry for each state at or above it.
    /// </summary>
    [SerializeField]
    protected Sprite[] btnRechargeSprite_;

    // 外部逻辑
    private DFCQQGameRewardType bigType_;
    /// <summary>
    /// Together with bigType_, this picks which of the six claim coroutines OnReceiveClick starts;
    /// a value other than Novice, Upgrade or EveryDay starts none.
    /// </summary>
    private DFCQQGameSelectType smallType_;
    /// <summary>
    /// Source of the row's name, state, taskId and reward list; it is read again at click time, so
    /// the state checked is the one from the last LoadData call.
    /// </summary>
    private PRIVORAAsyncActivities step_;
    /// <summary>
    /// Receives Show(smallType_) after a successful claim.
    /// </summary>
    private DFCQQGameRewardBoard parent_;//父级

    // 本地状态（防止重复点击）
    private bool isClick = false;

    // 初始化
    void Start()
    {
        // Listeners are added once here, so LoadData can be called repeatedly without stacking
        // duplicate handlers.
        btnReceive_.onClick.AddListener(OnReceiveClick);//领取
        btnRecharge_.onClick.AddListener(OnRechargeClick);
    }

    // 获取数据
    public void LoadData(DFCQQGameRewardType bigType, DFCQQGameSelectType smallType, PRIVORAAsyncActivities step, DFCQQGameRewardBoard parent)
    {
        // 先赋值
        bigType_ = bigType;
        smallType_ = smallType;
        step_ = step;
        parent_ = parent;

        // UI显示
        nameText.text = step_.name;
        // Rows at or below complete show the receive button; rows at or above over show the
        // recharge button instead, so the enum order of PRIVORAActiveState decides which button
        // appears.
        btnReceive_.gameObject.SetActive(step.state <= PRIVORAActiveState.complete);
        btnRecharge_.gameObject.SetActive(step.state >= PRIVORAActiveState.over);
        if (step.state >= PRIVORAActiveState.over)
        {
            // Example: a state equal to over uses sprite 0, and the enum value right after over
            // uses sprite 1.
            btnRecharge_.GetComponentInChildren<Image>().sprite = btnRechargeSprite_[step.state - PRIVORAActiveState.over];
        }
        else
        {
            // The receive button has three looks: uncomplete gets sprite 0 tinted black with the
            // label, complete gets sprite 1 in white with an empty label, and any other state at
            // or below complete gets sprite 0 in white with the label.
            Image btnImage = btnReceive_.GetComponentInChildren<Image>();
            btnImage.sprite = step.state == PRIVORAActiveState.complete ? btnReceiveSprite_[1] : btnReceiveSprite_[0];
            btnImage.color = step.state == PRIVORAActiveState.uncomplete ? Color.black : Color.white;
            btnReceive_.GetComponentInChildren<Text>().text = step.state == PRIVORAActiveState.complete ? "" : "领取";
        }

        // 显示奖励物品
        UIDFCExtend.PRIVORARemoveAllChildren(content_);
        // A step with no item group or no item array leaves the container empty instead of
        // failing.
        if (step_.itemGroupStr != null && step_.itemGroupStr.groupItems != null)
        {
            for (int i = 0, length = step_.itemGroupStr.groupItems.Length; i < length; i++)
            {
                // One display item is created under content_ for each group entry, in array order.
                PRIVORADisplayItem displayItem = CMM.current.ui.show<PRIVORADisplayItem>("Prefabs/Common/", content_);
                displayItem.loadData(step_.itemGroupStr.groupItems[i], true, false);
            }
        }
    }

    // 领取
    private void OnReceiveClick()
    {
        // 拦截
        if (isClick)
        {
            return;
        }
        // Set before any check, so a second tap during the server round trip returns at once;
        // every exit below that starts no coroutine clears it again.
        isClick = true;
        // Only states other than complete and uncomplete reach a request; those two show a message
        // for 1.5 seconds and leave nothing locked.
        if (step_.state == PRIVORAActiveState.complete)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您已经领取过该奖励！"), 1.5f);
            isClick = false;
            return;
        }
        else if (step_.state == PRIVORAActiveState.uncomplete)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("尚未达到领取条件！"), 1.5f);
            isClick = false;
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        // Any bigType_ other than QQHall takes the BlueVip branch.
        if (bigType_ == DFCQQGameRewardType.QQHall)
        {
            if (smallType_ == DFCQQGameSelectType.Novice)
            {
                StartCoroutine(GetPaymentFirstAwardsQQ());
            }
            else if (smallType_ == DFCQQGameSelectType.Upgrade)
            {
                StartCoroutine(GetLevelPaymentAwardsQQ());
            }
            else if (smallType_ == DFCQQGameSelectType.EveryDay)
            {
                StartCoroutine(GetPaymentEveryDayAwardsQQ());
            }
            else
            {
                // No request exists for this category, so the lock is released here.
                isClick = false;
            }
        }
        else
        {
            if (smallType_ == DFCQQGameSelectType.Novice)
            {
                StartCoroutine(GetPaymentFirstAwardsQQBlueVip());
            }
            else if (smallType_ == DFCQQGameSelectType.Upgrade)
            {
                StartCoroutine(GetLevelPaymentAwardsQQBlueVip());
            }
            else if (smallType_ == DFCQQGameSelectType.EveryDay)
            {
                StartCoroutine(GetPaymentEveryDayAwardsQQBlueVip());
            }
            else
            {
                isClick = false;
            }
        }
    }
    // 领取
    private IEnumerator GetPaymentFirstAwardsQQ()
    {
        // The QQHall Novice and EveryDay claims send only activityId, while the other four also
        // send step_.taskId.
        PRIVORAGetPaymentFirstAwardsQQWrapper request = new PRIVORAGetPaymentFirstAwardsQQWrapper();
        request.activityId = 61;//活动id
        // Waits until the server reply arrives; hasServerError is checked only after that.
        yield return StartCoroutine(request.sync());
        // On error the lock is released and nothing is stored or shown, so the player can tap
        // again.
        if (request.hasServerError)
        {
            isClick = false;
            yield break;
        }
        // syncToMemory runs before showResult, so stored data is updated before the parent board
        // is shown again.
        request.syncToMemory();
        showResult(request.itemGroupStr);//服务器返回的奖励
    }
    // 领取
    private IEnumerator GetLevelPaymentAwardsQQ()
    {
        PRIVORAGetLevelPaymentAwardsQQWrapper request = new PRIVORAGetLevelPaymentAwardsQQWrapper();
        request.activityId = 62;
        request.taskId = step_.taskId;//活动任务的id
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            isClick = false;
            yield break;
        }
        request.syncToMemory();
        showResult(request.itemGroupStr);
    }
    // 领取
    private IEnumerator GetPaymentEveryDayAwardsQQ()
    {
        PRIVORAGetPaymentEveryDayAwardsQQWrapper request = new PRIVORAGetPaymentEveryDayAwardsQQWrapper();
        request.activityId = 63;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            isClick = false;
            yield break;
        }
        request.syncToMemory();
        showResult(request.itemGroupStr);
    }
    // 领取
    private IEnumerator GetPaymentFirstAwardsQQBlueVip()
    {
        PRIVORAGetPaymentFirstAwardsQQBlueVipWrapper request = new PRIVORAGetPaymentFirstAwardsQQBlueVipWrapper();
        request.activityId = 64;
        request.taskId = step_.taskId;
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            isClick = false;
            yield break;
        }
        request.syncToMemory();
        showResult(request.itemGroupStr);
    }
    // 领取
    private IEnumerator GetLevelPaymentAwardsQQBlueVip()
    {
        PRIVORAGetLevelPaymentAwardsQQBlueVipWrapper request = new PRIVORAGetLevelPaymentAwardsQQBlueVipWrapper();
        request.activityId = 65;
        request.taskId = step_.taskId;//活动任务的id
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            isClick = false;
            yield break;
        }
        request.syncToMemory();
        showResult(request.itemGroupStr);
    }
    // 领取
    private IEnumerator GetPaymentEveryDayAwardsQQBlueVip()
    {
        PRIVORAGetPaymentEveryDayAwardsQQBlueVipWrapper request = new PRIVORAGetPaymentEveryDayAwardsQQBlueVipWrapper();
        request.activityId = 66;
        request.taskId = step_.taskId;//活动任务的id
        yield return StartCoroutine(request.sync());
        if (request.hasServerError)
        {
            isClick = false;
            yield break;
        }
        request.syncToMemory();
        showResult(request.itemGroupStr);
    }

    // 显示结果
    private void showResult(PRIVORAItemGroup itemGroup)
    {
        // The lock is cleared before the popup and the board refresh.
        isClick = false;

        // The confirm board gets the item group returned by the server, not the reward list of
        // step_.
        PRIVORACommonConfirmBoard itemDisplay = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
        StartCoroutine(itemDisplay.loadData(itemGroup));
        // This is the same call DFCQQGameSelectItem makes on a tab click, so the board shows this
        // category again after the claim.
        parent_.Show(smallType_);
    }

    // 跳转
    private void OnRechargeClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
    }
}
