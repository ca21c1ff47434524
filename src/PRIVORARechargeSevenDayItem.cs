/*
 * Shows one day of the seven-day recharge activity. loadData fills the day title, the reward slots
 * and the claim button from a step record. A click sends a claim for activity 3 with this step's
 * taskId, opens a confirm board listing the rewards, and asks the parent board to reload, which
 * calls loadData again with the new state. The click handler reads fields set by loadData, so it
 * must not run before loadData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORARechargeSevenDayItem : MonoBehaviour
{
    [SerializeField]
    private Text title_;
    [SerializeField]
    private Button itemBtn_;
    [SerializeField]
    private Text itemText_;
    [SerializeField]
    protected RectTransform itemGroupItem_;
    private PRIVORAAsyncActivities asyncSevenDayRecharge_;
    private PRIVORAItemGroup itemGroup_;

    /// <summary>
    /// Gives a fixed day label for ids 1 to 7 and an empty string for any other id.
    /// </summary>
    string setDay(int id)
    {
        string day = "";
        if (id == 1)
        {
            day = "第一天";
        }
        else if (id == 2)
        {
            day = "第二天";
        }
        else if (id == 3)
        {
            day = "第三天";
        }
        else if (id == 4)
        {
            day = "第四天";
        }
        else if (id == 5)
        {
            day = "第五天";
        }
        else if (id == 6)
        {
            day = "第六天";
        }
        else if (id == 7)
        {
            day = "第七天";
        }
        return day;
    }
    void Start()
    {
        itemBtn_.onClick.AddListener(getClick);
    }
    public void loadData(PRIVORAAsyncActivities asyncActivities)
    {
        asyncSevenDayRecharge_ = asyncActivities;
        title_.text = setDay(asyncActivities.taskId);
        int childCount = itemGroupItem_.childCount;
        int dayMaxNumber = asyncActivities.itemGroupStr.groupItems.Length;
        // Fills reward slots in order and hides the extras; for example, 4 child slots with 2
        // rewards fill slots 0 and 1 and hide slots 2 and 3.
        for (int i = 0; i < childCount; ++i)
        {
            PRIVORADisplayItem item = itemGroupItem_.GetChild(i).GetComponent<PRIVORADisplayItem>();
            if (i < dayMaxNumber)
            {
                item.loadData(asyncActivities.itemGroupStr.groupItems[i], true, false);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
        // The button is clickable and drawn white only in the getted state; other states are
        // dimmed. The complete state alone shows the claimed label.
        itemBtn_.interactable = asyncActivities.state == PRIVORAActiveState.getted;
        itemBtn_.image.color = asyncActivities.state == PRIVORAActiveState.getted ? Color.white : new Color(0f, 0f, 0f, 0.7f);
        itemText_.text = asyncActivities.state == PRIVORAActiveState.complete ? "已领取" : "领取";
        itemText_.color = asyncActivities.state == PRIVORAActiveState.getted ? new Color(0.06666667f, 0.078431375f, 0.28627452f) : new Color(0.33333334f, 0.33333334f, 0.33333334f);
        itemGroup_=asyncActivities.itemGroupStr;
    }

    private void getClick()
    {
        StartCoroutine(IEGetClick());
    }

    IEnumerator IEGetClick()
    {
        DFCgetPaymentSevenDayAwardsWrapper privoraGetPaymentAwardsWrapper = new DFCgetPaymentSevenDayAwardsWrapper();
        privoraGetPaymentAwardsWrapper.activityId = 3;
        privoraGetPaymentAwardsWrapper.taskId = asyncSevenDayRecharge_.taskId;
        yield return StartCoroutine(privoraGetPaymentAwardsWrapper.sync());
        // A server error stops here, so no confirm board appears and the board is not reloaded.
        if (privoraGetPaymentAwardsWrapper.hasServerError) yield break;
        privoraGetPaymentAwardsWrapper.syncToMemory();
        PRIVORACommonConfirmBoard commonConfirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");        
        StartCoroutine(commonConfirmBoard.loadData(itemGroup_));
        // The reload re-fetches all steps, so this row and its siblings show their new states.
        PRIVORARechargeSevenDayBoard sevenDayBoard = this.PRIVORAFindInParents<PRIVORARechargeSevenDayBoard>();
        if (sevenDayBoard != null)
        {
            sevenDayBoard.onload();
        }
    }
}
