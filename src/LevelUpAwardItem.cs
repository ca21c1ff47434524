/*
 * Shows one level-up reward row and lets the player claim it. loadData copies the task id, state
 * and item group out of an AsyncActivities entry, styles the button by state and fills the content
 * area with one item view per reward item. Clicks route on the stored state. A successful claim
 * marks that same entry complete, redraws the row through loadData and then opens the reward
 * confirmation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpAwardItem : MonoBehaviour
{
    [SerializeField]
    RectTransform content_;
    [SerializeField]
    Button btn_;
    [SerializeField]
    private Text strengthText_;

    ActiveState state_;
    int taskId_;
    ItemGroup itemGroup;
    private AsyncActivities asyncActive_;

    void Start()
    {
        btn_.onClick.AddListener(clcik);
    }
    
    public void loadData(AsyncActivities asyncActive)
    {
        asyncActive_ = asyncActive;

        taskId_ = asyncActive.taskId;
        state_ = asyncActive.state;
        itemGroup = asyncActive.itemGroupStr;

        Text btnText = btn_.GetComponentInChildren<Text>();
        // Only complete, getted and notGet restyle the button; any other state leaves the label
        // and color as they were.
        if (state_ == ActiveState.complete)
        {
            btnText.text = "已领取";
            btn_.GetComponent<Image>().color = Color.black;
        }
        else if (state_ == ActiveState.getted)
        {
            btnText.text = "领取";
            btn_.GetComponent<Image>().color = Color.white;
        }
        else if (state_ == ActiveState.notGet)
        {
            btnText.text = "领取";
            btn_.GetComponent<Image>().color = Color.black;
        }
        

        // Clearing first keeps the redraw after a claim from stacking duplicate item views.
        content_.CCRemoveAllChildren();
        for (int i = 0, count = itemGroup.groupItems.Length; i < count; i++)
        {
            CMM.current.ui.show<AccumulatedTop_UpItemGroupItem>(content_).loadData(asyncActive.itemGroupStr.groupItems[i]);
        }
        // costCount is shown as the required level, so 10 becomes "Lv.10".
        strengthText_.text = string.Format("Lv.{0}", asyncActive.costCount);
    }
    
    void clcik()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // getted is the claimable state here and the only one that contacts the server.
        if (state_ == ActiveState.getted)
        {
            StartCoroutine(getBtn_Click());
        }
        else if (state_ == ActiveState.complete)
        {
            readyGetBtn_Click();
        }
        else if (state_ == ActiveState.notGet)
        {
            cantGetBtn_Click();
        }

    }

    void cantGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(l.localize("未达到领取条件"), 1.5F);
    }

    void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(l.localize("已领取该奖励"), 1.5F);
    }

    /// <summary>
    /// 奖励点击领取
    /// </summary>
    /// <returns></returns>
    IEnumerator getBtn_Click()
    {
        getLevelUpAccumulatedAwardsWrapper activity = new getLevelUpAccumulatedAwardsWrapper();
        activity.activityId = WrapperBase.EVERY_DAY_LEVELUP_ACCUMULATED;
        activity.taskId = taskId_;

        yield return StartCoroutine(activity.sync());
        // On a server error the row keeps its old state and no confirmation appears.
        if (activity.hasServerError)
        {
            yield break;
        }
        activity.syncToMemory();
        // Writing to the shared entry means any other holder of it also sees the reward as
        // claimed, and loadData then redraws the label, color and items.
        asyncActive_.state = ActiveState.complete;
        loadData(asyncActive_);

        RechargeGiftItemConfirm itemConfirm = CMM.current.ui.show<RechargeGiftItemConfirm>();
        yield return StartCoroutine(itemConfirm.onLoadData(activity.itemGroupStr));
    }

}
