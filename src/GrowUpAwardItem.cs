/*
 * Shows one growth-fund reward step as a row with its item count, its level requirement and a
 * claim button. loadData turns the step's server state into a button label and colour, and click
 * picks an action from the same state. Only the claimable state (getted) sends a claim request.
 * When that request succeeds, the row marks itself complete, redraws, and opens a reward popup
 * with the item group the server returned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GrowUpAwardItem : MonoBehaviour
{
    [SerializeField] protected Text number_;
    [SerializeField] protected Text name_;
    [SerializeField] protected Button btn_;
    private AsyncActivities asyncActivities_;
    private ActiveState state_;

    void Start()
    {
        btn_.onClick.AddListener(click);
    }

    public void loadData(AsyncActivities asyncActivities)
    {
        // The state arrives as an integer and is cast to ActiveState; both the display below and
        // click use this cached value.
        state_ = (ActiveState)asyncActivities.state;
        // Shows only the first item of the step's item group, for example "x50" when that item's
        // number is 50.
        number_.text = string.Format("x{0}",asyncActivities.itemGroupStr.firstGroupItem.number);
        // costCount is shown as the level needed to claim this step.
        name_.text = string.Format("达到{0}级即可领取", asyncActivities.costCount);
        asyncActivities_ = asyncActivities;
        Text btnText = btn_.GetComponentInChildren<Text>();
        // Only a claimable step gets a white button; claimed and not-yet-reached steps are black.
        // A state that matches none of these branches leaves the label and colour as they were.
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
        else if (state_ == ActiveState.undocomplete)
        {
            btnText.text = "领取";
            btn_.GetComponent<Image>().color = Color.black;

        }
    }
    /// <summary>
    /// Each state leads to exactly one action, and any other state does nothing beyond the click
    /// sound.
    /// </summary>
    void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (state_ == ActiveState.getted)
        {
            StartCoroutine(getBtn_Click());
        }
        else if (state_ == ActiveState.complete)
        {
            readyGetBtn_Click();
        }
        else if (state_ == ActiveState.undocomplete)
        {
            cantGetBtn_Click();
        }
    }
    void cantGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(l.localize("未达到领取条件"), 1.5f);
    }
    void readyGetBtn_Click()
    {
        CMM.current.ui.showSingletonMessage(l.localize("已领取该奖励"), 1.5f);
    }
    IEnumerator getBtn_Click()
    {
        getLevelDiamondAccumulatedAwardsWrapper req = new getLevelDiamondAccumulatedAwardsWrapper();
        req.activityId = 10;
        req.taskId = asyncActivities_.taskId;
        yield return StartCoroutine(req.sync());
        if (req.hasServerError)
        {
            yield break;
        }

        req.syncToMemory();

        // The state is set to complete before redrawing, so the button turns black and a second
        // click shows the already-claimed message instead of sending another request.
        asyncActivities_.state = ActiveState.complete;
        loadData(asyncActivities_);

        var award = CMM.current.ui.show<RechargeGiftItemConfirm>();
        // Waits until the popup has finished loading the returned items.
        yield return StartCoroutine(award.onLoadData(req.itemGroupStr));
    }
}
