/*
 * Shows one reward tier of the strength activity: the required strength, the reward items and a
 * claim button styled by the tier's state. A tap either claims the reward from the server or shows
 * a message. After a successful claim the tier's state becomes complete and loadData runs again,
 * so the row redraws as claimed before the confirmation dialog opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAStrengthAwardItem : MonoBehaviour {
    [SerializeField]
    private RectTransform content_;
    [SerializeField]
    private Button btn_;//领取按钮
    [SerializeField]
    private Text strengthText_;//领取所需的体力
    /// <summary>
    /// Only complete, getted and 0 are handled; any other state leaves the button text unchanged
    /// and makes a tap do nothing.
    /// </summary>
    private PRIVORAActiveState state_;
    private int taskId_;
    private PRIVORAItemGroup itemGroup;

    private PRIVORAAsyncActivities asyncActive_;
    // Use this for initialization
    void Start()
    {
        btn_.onClick.AddListener(clcik);
    }

    /// <summary>
    /// 传来的数据data
    /// </summary>
    public void loadData(PRIVORAAsyncActivities asyncActive)
    {
        asyncActive_ = asyncActive;
        taskId_ = asyncActive.taskId;
        state_ = asyncActive.state;
        itemGroup = asyncActive.itemGroupStr;
        Text _text = btn_.GetComponentInChildren<Text>();
        // complete shows a dark claimed button, getted a white claim button, and 0 a dark claim
        // button.
        if (state_ == PRIVORAActiveState.complete)
        {
            _text.text = "已领取";
            btn_.GetComponent<Image>().color = Color.black;
        }
        else if (state_ == PRIVORAActiveState.getted)
        {
            _text.text = "领取";
            btn_.GetComponent<Image>().color = Color.white;
        }
        else if (state_ == 0)
        {
            _text.text = "领取";
            btn_.GetComponent<Image>().color = Color.black;
        }

        // Children are cleared first, so reloading after a claim does not duplicate the reward
        // icons.
        UIDFCExtend.PRIVORARemoveAllChildren(content_);
        for (int i = 0,j=  itemGroup.groupItems.Length; i < j; i++)
        {
            var _item = CMM.current.ui.show<PRIVORAAccumulatedTop_UpItemGroupItem>("Prefabs/UI/Active/", content_);
            _item.loadData(asyncActive.itemGroupStr.groupItems[i]);
        }

        strengthText_.text = asyncActive.costCount.ToString();
    }

    private void clcik()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // getted is the only state that sends a claim; complete and 0 only show a 1.5 second
        // message.
        if (state_ == PRIVORAActiveState.getted)
            StartCoroutine(getBtn_Click());
        else if (state_ == PRIVORAActiveState.complete)
            readyGetBtn_Click();
        else if (state_ == 0)
            cantGetBtn_Click();
    }

    /// <summary>
    /// 条件不足无法领取
    /// </summary>
    private void cantGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("未达到领取条件"), 1.5f);
    }

    /// <summary>
    /// 已经领取过显示
    /// </summary>
    private void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已领取该奖励"), 1.5f);
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    private IEnumerator getBtn_Click()
    {
        var _sync = new DFCgetStrengthAccumulatedAwardsWrapper();
        _sync.activityId = 8;
        _sync.taskId = taskId_;
        yield return StartCoroutine(_sync.sync());
        // On a server error the state is left alone and the button stays claimable.
        if (_sync.hasServerError) {
            yield break;
        }
        _sync.syncToMemory();
        // The state is written into the stored entry before reloading, so loadData redraws the
        // button as claimed.
        asyncActive_.state = PRIVORAActiveState.complete;
        this.loadData(asyncActive_);
        PRIVORARechargeGiftItemConfirm confirmBoard = CMM.current.ui.show<PRIVORARechargeGiftItemConfirm>("Prefabs/UI/Active/");
        yield return StartCoroutine(confirmBoard.onLoadData(itemGroup));
    }

}
