/*
 * Shows one day of the seven-day recharge activity and claims its reward. loadData fills the
 * title, reward slots and button from one step. A click on the enabled button requests the award
 * for that task, then opens a RechargeGiftItemConfirm under the parent board with the stored item
 * group. Confirming that popup makes the board reload every day.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RechargeSevenDayItem : MonoBehaviour
{
    [SerializeField]
    private Text title_;

    [SerializeField]
    private Button itemBtn_;

    [SerializeField]
    private Text itemText_;
    
    [SerializeField] 
    protected GameObject shade_;

    private AsyncActivities asyncSevenDayRecharge_;
    
    [SerializeField] 
    protected RectTransform itemGroupItem_;

    private ItemGroup itemGroup_;
    
    /// <summary>
    /// Maps ids 1 to 7 to day labels; any other id gives an empty title.
    /// </summary>
    private string setDay(int id)
    {
        string mark = "";
        if (id == 1)
        {
            mark = "第一天";
        }
        else if (id == 2)
        {
            mark = "第二天";
        }
        else if (id == 3)
        {
            mark = "第三天";
        }
        else if (id == 4)
        {
            mark = "第四天";
        }
        else if (id == 5)
        {
            mark = "第五天";
        }
        else if (id == 6)
        {
            mark = "第六天";
        }
        else if (id == 7)
        {
            mark = "第七天";
        }

        return mark;
    }

    void Start()
    {
        itemBtn_.onClick.AddListener(getClick);

    }

    public void loadData(AsyncActivities asyncActivities)
    {
        asyncSevenDayRecharge_ = asyncActivities;
        title_.text = setDay(asyncActivities.taskId);

        int itemNum = itemGroupItem_.childCount;
        int groupNum = asyncActivities.itemGroupStr.groupItems.Length;
        // Slots beyond the number of reward items are hidden; with three rewards and five slot
        // children, slots 3 and 4 are deactivated.
        for (int i = 0; i < itemNum; i++)
        {
            DisplayItem display = itemGroupItem_.GetChild(i).GetComponent<DisplayItem>();
            if (i < groupNum)
            {
                display.loadData(asyncActivities.itemGroupStr.groupItems[i]);
            }
            else
            {
                display.gameObject.SetActive(false);
            }
        }

        // The button is enabled only for a getted step; a complete step shows the claimed label
        // and the shade instead.
        itemBtn_.interactable = asyncActivities.state == ActiveState.getted;
        itemText_.text = asyncActivities.state == ActiveState.complete ? "已领取" : "领取";

        shade_.SetActive(asyncActivities.state == ActiveState.complete);

        itemGroup_ = asyncActivities.itemGroupStr;
    }

    private void getClick()
    {
        StartCoroutine(IEGetClick());
    }

    private IEnumerator IEGetClick()
    {
        getPaymentSevenDayAwardsWrapper accessory = new getPaymentSevenDayAwardsWrapper();
        accessory.activityId = 3;
        accessory.taskId = asyncSevenDayRecharge_.taskId;
        // A server error ends the claim here with no popup; otherwise the response is stored
        // before the confirm popup opens.
        yield return StartCoroutine(accessory.sync());

        if (accessory.hasServerError)
        {
            yield break;
        }

        accessory.syncToMemory();

        RechargeSevenDayBoard rechargeGiftBoard = this.GetComponentInParent<RechargeSevenDayBoard>();
        RechargeGiftItemConfirm rechargeInfo =
            CMM.current.ui.show<RechargeGiftItemConfirm>(rechargeGiftBoard.transform);
        yield return StartCoroutine(rechargeInfo.onLoadData(itemGroup_));
    }

}
