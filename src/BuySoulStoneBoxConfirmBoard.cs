/*
 * Confirmation panel for buying a box with diamonds. loadData shows the consumable's icons, name,
 * memo and price against the player's diamonds, and lists the box contents. The buy button checks
 * diamonds, then getBtn_Click sends a request with activity id 15 and the task id. It applies the
 * response, opens BuySoulStoneBoxCommonConfirmBoard with the returned items and closes itself.
 * loadData must run before a click, since getClick reads asyncActivitie_.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 钻石购买球员卡碎片确认面板
/// </summary>
public class BuySoulStoneBoxConfirmBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_;

    [SerializeField]
    protected Image itemAvatar_;

    [SerializeField]
    protected Text consumeNumberText_;

    [SerializeField]
    protected Text itemNameText_;

    [SerializeField]
    protected Text menoText_;

    [SerializeField]
    protected Button buyButton_;

    protected ItemsContext itemsContext_;
    [SerializeField]
    protected RectTransform itemsInfo_;

    [SerializeField]
    protected Text randomMemoText_;
    /// <summary>
    /// Set by loadData; supplies the recharge id, cost, task id and item group used here and on
    /// purchase.
    /// </summary>
    private AsyncActivities asyncActivitie_;
    // Unity method

    void Start()
    {
        buyButton_.onClick.AddListener(getClick);
    }

    public void loadData(AsyncActivities asyncActivitie)
    {
        asyncActivitie_ = asyncActivitie;
       
        randomMemoText_.gameObject.SetActive(false);
        
        // Removes entries from a previous load so reloading does not stack them.
        UIExtend.CCRemoveAllChildren(itemsInfo_);

        qualityAvatar_.gameObject.SetActive(true);
        var itemConsumablesData = CCEntityFactory.create<ConsumeItem>(asyncActivitie_.rechargeId);

        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, itemConsumablesData.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ConsumeItem, itemConsumablesData.resId);

        // Cost 100 with 80 diamonds gives "<color=red>100</color> / 80", rich text marking the
        // shortfall in red.
        if (GM.current.playerClub.diamond < asyncActivitie_.costCount)
        {
          
            consumeNumberText_.text = string.Format("<color=red>{0}</color> / {1}", asyncActivitie_.costCount, GM.current.playerClub.diamond);
        }
        else
        {
            consumeNumberText_.text = string.Format("{0} / {1}", asyncActivitie_.costCount, GM.current.playerClub.diamond);
        }
             
        itemNameText_.text = itemConsumablesData.name;
        menoText_.text = itemConsumablesData.memo;
        for (int i = 0; i < asyncActivitie_.itemGroupStr.groupItems.Length; i++)
        {
            CMM.current.ui.show<BuySoulStoneBoxConfirmItem>(itemsInfo_).loadData(asyncActivitie_.itemGroupStr.groupItems[i]);
        }

    }

    private void getClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The balance is checked at click time too; a shortfall shows a 1.5 second message and
        // sends nothing.
        if (GM.current.playerClub.diamond < asyncActivitie_.costCount)
        {
            CMM.current.ui.showSingletonMessage(string.Format(l.localize("钻石不足!")), 1.5f);
            return;
        }

        StartCoroutine(getBtn_Click());
    }

    private IEnumerator getBtn_Click()
    {
        buySoulStoneBoxWrapper btn = new buySoulStoneBoxWrapper();
        btn.activityId = 15;

        btn.taskId = asyncActivitie_.taskId;
        // Waits for the server round trip; on a server error the panel stays open and nothing is
        // applied.
        yield return StartCoroutine(btn.sync());

        if (btn.hasServerError)
        {
            yield break;
        }
        btn.syncToMemory();

        var cb = CMM.current.ui.show<BuySoulStoneBoxCommonConfirmBoard>();
        // A null best item means no entry is highlighted.
        StartCoroutine(cb.loadData(btn.itemGroupStr, null));

        UIExtend.CCClose(transform);
    }

}

/// <summary>
/// Empty subclass of DisplayItem, adding no behaviour of its own; it is the entry type passed to
/// ui.show above.
/// </summary>
public class BuySoulStoneBoxConfirmItem : DisplayItem { }
