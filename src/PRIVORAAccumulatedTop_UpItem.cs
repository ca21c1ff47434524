/*
 * Draws one row of an accumulated-reward list and is spawned by UpBoard with type 1. loadData
 * draws the reward icons, colors the claim button by state and shows progress capped at the step
 * cost. For a step in the getted state, click starts onUpButtonClick for type 1 (activityId 4) or
 * onDrowButtonClick for type 2 (activityId 5); the other states show a message. A successful claim
 * sets the step to complete, redraws the row and opens a confirm board with the rewards. Only the
 * type-1 path updates the parent UpBoard's getNum and red point.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

public class PRIVORAAccumulatedTop_UpItem : MonoBehaviour 
{
	[SerializeField] protected Text BtnText_;
	[SerializeField] protected Button receiveButton_;
	[SerializeField] protected RectTransform itemGroupItem_;
	[SerializeField] protected Text count_;
	[SerializeField] protected Text number_;
	[SerializeField] protected ScrollRect scrollRext_;
	private PRIVORAAsyncActivities asyncActive_;
	int type_;
	private int money_;

	/// <summary>
	/// money_ keeps the uncapped total so a redraw after a claim shows the same progress.
	/// </summary>
	public void loadData(int type,PRIVORAAsyncActivities asyncActivities,int money)
	{
		type_=type;
		money_=money;
		int needcount=asyncActivities.itemGroupStr.groupItems.Length;

		// Clears the old icons first, so calling loadData again after a claim does not add a
		// second set.
		UIDFCExtend.PRIVORARemoveAllChildren(itemGroupItem_);
		for(int i=0;i<needcount;i++)
		{
			CMM.current.ui.show<PRIVORAAccumulatedTop_UpItemGroupItem>("Prefabs/UI/Active/", itemGroupItem_).loadData(asyncActivities.itemGroupStr.groupItems[i]);
		}
		asyncActive_=asyncActivities;
		if (asyncActivities.state == PRIVORAActiveState.none) 
		{
			receiveButton_.GetComponent<Image> ().color = Color.black;
		}
		if (asyncActivities.state == PRIVORAActiveState.getted) 
		{
			receiveButton_.GetComponent<Image> ().color = Color.white;
		}
		if (asyncActivities.state == PRIVORAActiveState.complete) 
		{
			receiveButton_.GetComponent<Image> ().color = Color.black;
			BtnText_.text="已领取";
		}
		count_.text=asyncActivities.costCount.ToString();
		// Example: costCount 1000 with money 1200 shows 1000, and money 600 shows 600. Only the
		// local value is capped.
		if (money >= asyncActivities.costCount)
		{
			money=asyncActivities.costCount;
			number_.text=money.ToString();
		}
		else
		{
			number_.text=money.ToString();
		}
	}
	// Use this for initialization
	void Start () 
	{
		// Turns off the reward strip's ScrollRect so it cannot be scrolled.
		scrollRext_.GetComponent<ScrollRect> ().enabled = false;
		receiveButton_.onClick.AddListener (click);
	}

	void OnDestroy()
	{
		receiveButton_.onClick.RemoveListener (click);
	}
	private void click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (type_ == 1) 
		{
			if (asyncActive_.state == PRIVORAActiveState.none) 
			{
				CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("未达到领取条件！"), 1.5f);
				return;
			}
			// The button is darkened and relabelled before the request. The state changes only
			// after the sync, so the complete check below does not fire on this click.
			if (asyncActive_.state == PRIVORAActiveState.getted) 
			{
				receiveButton_.GetComponent<Image> ().color = Color.black;
				BtnText_.text="已领取";
				StartCoroutine(onUpButtonClick());
			}
			if (asyncActive_.state == PRIVORAActiveState.complete) 
			{
				CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("已经领取！"), 1.5f);
				return;
			}
		}
		if (type_ == 2) 
		{
			if (asyncActive_.state == PRIVORAActiveState.none) 
			{
				CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("未达到领取条件！"), 1.5f);
				return;
			}
			if (asyncActive_.state == PRIVORAActiveState.getted) 
			{
				receiveButton_.GetComponent<Image> ().color = Color.black;
				StartCoroutine(onDrowButtonClick());
			}
			if (asyncActive_.state == PRIVORAActiveState.complete) 
			{
				CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("已经领取！"), 1.5f);
				return;
			}
		}
	}
	/// <summary>
	/// Claim path for type 1. On a server error it exits before the state or the parent's count
	/// change.
	/// </summary>
	private IEnumerator onUpButtonClick()
	{
		PRIVORAGetPaymentAccumulatedAwards wapper=new PRIVORAGetPaymentAccumulatedAwards();
		wapper.activityId=4;
		wapper.taskId=asyncActive_.taskId;
		yield return StartCoroutine(wapper.sync());
		if(wapper.hasServerError)
		{
			yield break;
		}
		wapper.syncToMemory();
		// The state is set before the redraw, so loadData applies the complete look.
		asyncActive_.state=PRIVORAActiveState.complete;
		loadData(type_,asyncActive_,money_);
		PRIVORACommonConfirmBoard commonConfirmBoard=CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
		StartCoroutine(commonConfirmBoard.loadData(wapper.itemGroupStr));
		// Lowers the claimable count on the enclosing UpBoard. At zero or below, it changes the
		// ActivityAccumulatedRecharge red point state and hides the activity board's red point if
		// that board is found.
		var uptoper = this.PRIVORAFindInParents<PRIVORAAccumulatedTop_UpBoard> ();
		if (uptoper != null) 
		{
			uptoper.getNum--;
			if(uptoper.getNum<=0)
			{
				DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityAccumulatedRecharge);
				var activit=this.transform.CCFindInParents<PRIVORAAllActivityBoard>();
				if(activit!=null)
				{
					activit.ShowRedPoint(false);
				}
			}
		}
		yield return new WaitForEndOfFrame();
	}
	/// <summary>
	/// Claim path for type 2 with activityId 5. It updates this row only and touches no parent
	/// counter.
	/// </summary>
	private IEnumerator onDrowButtonClick()
	{
		PRIVORAGetConsumeAccumulatedAwards wapper=new PRIVORAGetConsumeAccumulatedAwards();
		wapper.activityId=5;
		wapper.taskId=asyncActive_.taskId;
		yield return StartCoroutine(wapper.sync());
		if(wapper.hasServerError)
		{
			yield break;
		}
		wapper.syncToMemory();
		asyncActive_.state=PRIVORAActiveState.complete;
		loadData(type_,asyncActive_,money_);
		PRIVORACommonConfirmBoard commonConfirmBoard=CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
		StartCoroutine(commonConfirmBoard.loadData(wapper.itemGroupStr));
		yield return new WaitForEndOfFrame();
	}
} 
