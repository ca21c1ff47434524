/*
 * Shows one level-up reward row, the same way as the recharge row but without payment. loadData
 * caches the entry, sets the button label and colour by state, and lists one reward prefab per
 * group item. A click in the claimable state sends a claim request, marks the entry complete and
 * redraws the row. The other two states only show a message. loadData must run before clicks,
 * because the handlers read the fields it sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALevelUpAwardItem : MonoBehaviour
{
    [SerializeField]
    private RectTransform content_;

    [SerializeField]
    private Button btn_;

    [SerializeField]
    private Text strengthText_;

    private PRIVORAActiveState state_;

    private int taskId_;

    private PRIVORAItemGroup itemGroup;

    private PRIVORAAsyncActivities asyncActive_;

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
        Text componentInChildren = btn_.GetComponentInChildren<Text>();
        // A state outside these three leaves the label and colour as the prefab or a previous load
        // set them.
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
        else if (state_ == PRIVORAActiveState.readyGet)
        {
            // Same label as the claimable state; only the black colour tells the two apart.
            componentInChildren.text = "领取";
            btn_.GetComponent<Image>().color = Color.black;
        }
        // Clearing first keeps the reload after a claim from duplicating reward icons.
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
        // Routing uses state_ cached at the last loadData.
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
        // Unlike the recharge row, no level check or server call happens here.
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("未达到领取条件"), 1.5f);
    }

    private void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已领取该奖励"), 1.5f);
    }

    private System.Collections.IEnumerator getBtn_Click()
    {
        DFCgetLevelUpAccumulatedAwardsWrapper wrap = new DFCgetLevelUpAccumulatedAwardsWrapper();
        wrap.activityId = 6;
        wrap.taskId = taskId_;
        // A server error leaves the row and entry unchanged.
        yield return StartCoroutine(wrap.sync());
        if (!wrap.hasServerError)
        {
            wrap.syncToMemory();
            // The shared entry is updated before the redraw, so later clicks show the
            // already-claimed message.
            asyncActive_.state = PRIVORAActiveState.complete;
            loadData(asyncActive_);
            PRIVORARechargeGiftItemConfirm board = CMM.current.ui.show<PRIVORARechargeGiftItemConfirm>("Prefabs/UI/Active/");
            yield return StartCoroutine(board.onLoadData(itemGroup));
        }
    }
}
