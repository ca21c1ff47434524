/*
 * Shows one reward step: its reward items, its target cost, the player's progress toward it and a
 * claim button. loadData draws the row from an AsyncActivities step, and runs again after a
 * successful claim to redraw it. click reads the stored step and type to choose between a message
 * and a claim coroutine. Type 1 rows claim through GetPaymentAccumulatedAwards and type 2 rows
 * through GetConsumeAccumulatedAwards; each marks the step complete locally and opens
 * RechargeGiftItemConfirm with the returned items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AccumulatedTop_UpItem : MonoBehaviour {

	[SerializeField] protected Text BtnText_;
    [SerializeField] protected Button receiveButton_;
    [SerializeField] protected RectTransform itemGroupItem_;
	[SerializeField] protected Image[] Name_;
	[SerializeField] protected Text count_;
	[SerializeField] protected Text number_;
	[SerializeField] protected ScrollRect scrollRext_;
	[SerializeField] protected RectTransform diamondIcon_;

	/// <summary>
	/// Kept from the last loadData so that click and the claim coroutines act on the same step
	/// object, whose state they change in place.
	/// </summary>
	private AsyncActivities asyncActive_;
	private int type_;
    private int money_;
    public void loadData(int type,AsyncActivities asyncActivities,int money) {
		diamondIcon_.gameObject.SetActive(false);
        type_ = type;
        money_ = money;
        int count = asyncActivities.itemGroupStr.groupItems.Length;
		// Child items are rebuilt on every call, so redrawing after a claim does not duplicate
		// them.
		UIExtend.CCRemoveAllChildren(itemGroupItem_);
        for (var i = 0; i < count; i++)
        {
			CMM.current.ui.show<AccumulatedTop_UpItemGroupItem>(itemGroupItem_).loadData(asyncActivities.itemGroupStr.groupItems[i]);
		}
		asyncActive_ = asyncActivities;
        // Only the tint changes here, plus the label for complete; the row keeps whatever text and
        // color the prefab or an earlier call left.
        if(asyncActivities.state == ActiveState.notComplete){
            receiveButton_.GetComponent<Image>().color = Color.black;
        }
        if(asyncActivities.state == ActiveState.getted){
            receiveButton_.GetComponent<Image>().color = Color.white;
        }
        if(asyncActivities.state == ActiveState.complete){
			receiveButton_.GetComponent<Image> ().color = Color.black;
            BtnText_.text = "已领取";
        }
		// Only the title image for the given type is turned on here; none is turned off.
		if (type == 1) {
			Name_ [0].gameObject.SetActive (true);
		} else if (type == 2) {
			Name_ [1].gameObject.SetActive (true);
			diamondIcon_.gameObject.SetActive (true);
		}
		count_.text = asyncActivities.costCount.ToString ();
        // Progress is capped at the target: with costCount 300, money 500 shows 300 and money 120
        // shows 120.
        if (money >= asyncActivities.costCount)
        {
            money = asyncActivities.costCount;
			number_.text = money.ToString ();
        }
        else {
			number_.text = money.ToString ();
        }
    }
	void Start(){
		scrollRext_.GetComponent<ScrollRect> ().enabled = false;
		receiveButton_.onClick.AddListener (click);
	}

    void OnDestroy(){
        receiveButton_.onClick.RemoveListener(click);
    }

	void click(){
        CMM.current.playSoundEffect("Audio/hitButton");
        // notComplete returns early. getted updates the button at once, so it looks claimed while
        // the request runs, then starts the claim. complete only shows a message.
        if(type_ == 1){
            if(asyncActive_.state == ActiveState.notComplete){
                CMM.current.ui.showSingletonMessage(l.localize("未达到领取条件！"), 1.5f);
                return;
            }
            if(asyncActive_.state == ActiveState.getted){
				receiveButton_.GetComponent<Image> ().color = Color.black;
                BtnText_.text = "已领取";
				StartCoroutine(onUpButtonClick());
            }
            if(asyncActive_.state == ActiveState.complete){
                CMM.current.ui.showSingletonMessage(l.localize("已经领取！"), 1.5f);
            }
        }
        if (type_ == 2)
        {
            if (asyncActive_.state == ActiveState.notComplete)
            {
                CMM.current.ui.showSingletonMessage(l.localize("未达到领取条件！"), 1.5f);
                return;
            }
			// Unlike type 1, this branch changes the tint but not the label before its claim.
			if(asyncActive_.state == ActiveState.getted){
				receiveButton_.GetComponent<Image> ().color = Color.black;
				StartCoroutine(onDrowButtonClick());
			}
			if(asyncActive_.state == ActiveState.complete){
				CMM.current.ui.showSingletonMessage(l.localize("已经领取！"), 1.5f);
			}
        }

    }

	IEnumerator onUpButtonClick(){
		var wapper = new GetPaymentAccumulatedAwards ();
		wapper.activityId = 4;
		wapper.taskId = asyncActive_.taskId;
		yield return StartCoroutine (wapper.sync ());
        if (wapper.hasServerError)
            yield break;
		// The state becomes complete only after sync reports no server error, so a failed request
		// leaves the step as it was.
		wapper.syncToMemory ();
		asyncActive_.state = ActiveState.complete;
		loadData (type_,asyncActive_,money_);
		RechargeGiftItemConfirm items = CMM.current.ui.show<RechargeGiftItemConfirm>();
		StartCoroutine (items.onLoadData(wapper.itemGroupStr));
        yield return new WaitForEndOfFrame();
    }
	IEnumerator onDrowButtonClick(){
		var wapper = new GetConsumeAccumulatedAwards ();
        wapper.activityId = 5;
		wapper.taskId = asyncActive_.taskId;
		yield return StartCoroutine (wapper.sync ());
        if (wapper.hasServerError)
            yield break;
		wapper.syncToMemory ();
		asyncActive_.state = ActiveState.complete;
		loadData (type_,asyncActive_,money_);
		RechargeGiftItemConfirm items = CMM.current.ui.show<RechargeGiftItemConfirm>();
		StartCoroutine (items.onLoadData(wapper.itemGroupStr));
        yield return new WaitForEndOfFrame();
    }


}
