/*
 * Renders one reward step of an accumulated recharge or consume activity and handles claiming it.
 * loadData fills the reward icons, progress numbers and button look from the step's state, and
 * stores the step, type and money. The click handler branches on that type and state. A claim
 * coroutine sends the award request, marks the step complete, calls loadData again to redraw, and
 * then opens the reward confirmation board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
public class AccumulatedTop_DrowItem : MonoBehaviour {
    [SerializeField]
    protected Text BtnText_;
    [SerializeField]
    protected Button receiveButton_;
    [SerializeField]
    protected RectTransform itemGroupItem_;
    [SerializeField]
    protected Image[] Name_;
    [SerializeField]
    protected Text count_;
    [SerializeField]
    protected Text number_;
    [SerializeField]
    protected ScrollRect scrollRext_;
    [SerializeField]
    protected RectTransform diamondIcon_;
    private AsyncActivities asyncActive_;
    private int type_;
    private int money_;
    /// <summary>
    /// Runs again on the same row after a claim, so it rebuilds the reward children and reapplies
    /// the state styling each time.
    /// </summary>
    public void loadData(int type,AsyncActivities asyncActivities, int money) {
        diamondIcon_.gameObject.SetActive(false);
        type_ = type;
        money_ = money;
        int itemCount = asyncActivities.itemGroupStr.groupItems.Length;
        UIExtend.CCRemoveAllChildren(itemGroupItem_);
        for (int i = 0; i < itemCount; i++) {
            CMM.current.ui.show<AccumulatedTop_UpItemGroupItem>(itemGroupItem_).loadData(asyncActivities.itemGroupStr.groupItems[i]);
        }
        asyncActive_ = asyncActivities;
        // Ongoing and complete both draw a black button and getted draws a white one; only
        // complete also changes the label.
        if(asyncActivities.state == ActiveState.ongoing) {
            receiveButton_.GetComponent<Image>().color = Color.black;
        }
        if (asyncActivities.state == ActiveState.getted) {
            receiveButton_.GetComponent<Image>().color = Color.white;
        }
        if(asyncActivities.state == ActiveState.complete) {
            receiveButton_.GetComponent<Image>().color = Color.black;
            BtnText_.text = "已领取";
        }
        //充值
        if (type == 1) {
            Name_[0].gameObject.SetActive(true);
        }
        //消费
        else if (type == 2) {
            Name_[1].gameObject.SetActive(true);
            diamondIcon_.gameObject.SetActive(true);
        }
        count_.text = asyncActivities.costCount.ToString();
        // Progress is capped at the step cost: money 800 against cost 500 shows 500, and money 300
        // shows 300. Only the local copy is clamped, so money_ keeps the full total.
        if (money >= asyncActivities.costCount) {
            money = asyncActivities.costCount;
            number_.text = money.ToString();
        }
        else {
            number_.text = money.ToString();
        }
        
    }
    void Start() {
        scrollRext_.GetComponent<ScrollRect>().enabled = false;
        // The listener is added in Start and removed in OnDestroy, so each live row has one click
        // handler.
        receiveButton_.onClick.AddListener(click);
        return;
    }
    void OnDestroy() {
        receiveButton_.onClick.RemoveListener(click);
    }

    /// <summary>
    /// Both types follow the same rule: ongoing shows a not-met message and stops, complete shows
    /// an already-claimed message, and only getted starts a claim. Type 1 starts onUpButtonClick
    /// and type 2 starts onDrowButtonClick; any other type only plays the sound.
    /// </summary>
    void click() {
        CMM.current.playSoundEffect("Audio/hitButton");
        #region 充值
        if (type_ == 1) {
            if(asyncActive_.state == ActiveState.ongoing) {
                CMM.current.ui.showSingletonMessage(l.localize("未达到领取条件！"), 1.5f);
                return;
            }
            if (asyncActive_.state == ActiveState.getted) {
                // Type 1 switches to the claimed look before the request returns; type 2 leaves
                // the label for loadData to set after success.
                receiveButton_.GetComponent<Image>().color = Color.black;
                BtnText_.text = "已领取";
                StartCoroutine(onUpButtonClick());
            }
            if (asyncActive_.state == ActiveState.complete) {
                CMM.current.ui.showSingletonMessage(l.localize("已经领取！"), 1.5f);
            }
        }
        #endregion
        #region 消费
        if (type_ == 2) {
            if (asyncActive_.state == ActiveState.ongoing) {
                CMM.current.ui.showSingletonMessage(l.localize("未达到领取条件！"), 1.5f);
                return;
            }
            if (asyncActive_.state == ActiveState.getted) {
                receiveButton_.GetComponent<Image>().color = Color.black;
                StartCoroutine(onDrowButtonClick());
            }
            if (asyncActive_.state == ActiveState.complete) {
                CMM.current.ui.showSingletonMessage(l.localize("已经领取！"), 1.5f);
            }
        }
        #endregion
    }
    IEnumerator onUpButtonClick() {
        GetPaymentAccumulatedAwards wapper = new GetPaymentAccumulatedAwards();
        // On a server error the state stays getted, so the row can be clicked again.
        wapper.activityId = 4;
        wapper.taskId = asyncActive_.taskId;
        yield return StartCoroutine(wapper.sync());
        if (wapper.hasServerError) {
            yield break;
        }
        wapper.syncToMemory();
        // Complete is set before redrawing so that loadData applies the claimed styling. The
        // AsyncActivities object is the same one held in the board's steps array, so it sees the
        // change too.
        asyncActive_.state = ActiveState.complete;
        loadData(type_, asyncActive_, money_);

        RechargeGiftItemConfirm confirmItem = CMM.current.ui.show<RechargeGiftItemConfirm>();
        StartCoroutine(confirmItem.onLoadData(wapper.itemGroupStr));

        yield return new WaitForEndOfFrame();
    }
    IEnumerator onDrowButtonClick() {
        GetConsumeAccumulatedAwards wapper = new GetConsumeAccumulatedAwards();
        // Same flow as onUpButtonClick, but with the consume award request and the activity id the
        // board loads.
        wapper.activityId = 5;
        wapper.taskId = asyncActive_.taskId;
        yield return StartCoroutine(wapper.sync());
        if (wapper.hasServerError) {
            yield break;
        }
        wapper.syncToMemory();
        asyncActive_.state = ActiveState.complete;
        loadData(type_, asyncActive_, money_);

        RechargeGiftItemConfirm confirmItem = CMM.current.ui.show<RechargeGiftItemConfirm>();
        StartCoroutine(confirmItem.onLoadData(wapper.itemGroupStr));

        yield return new WaitForEndOfFrame();
    }
}
