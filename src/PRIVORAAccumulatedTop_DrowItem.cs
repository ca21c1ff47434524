/*
 * Draws one row of an accumulated-reward list. loadData spawns the step's reward icons, colors the
 * claim button by state and shows progress as the smaller of money and costCount against
 * costCount. click branches on the stored type (1 or 2) and the step state: none and complete only
 * show a message, while getted starts a claim coroutine. On success, that coroutine marks the step
 * complete, redraws the row and opens a confirm board with the rewards. The type-2 path also
 * lowers getNum on the enclosing DrowBoard and clears the red point once getNum reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

public class PRIVORAAccumulatedTop_DrowItem : MonoBehaviour 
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
	/// type selects the claim path in click. money is the accumulated total, kept in money_ so the
	/// row can be redrawn with it after a claim.
	/// </summary>
	public void loadData(int type,PRIVORAAsyncActivities asyncActivities,int money)
	{
		type_=type;
		money_=money;
		int needcount=asyncActivities.itemGroupStr.groupItems.Length;

		// Reward icons are cleared before they are spawned again, so a redraw after a claim does
		// not duplicate them.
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
		// Progress is capped at the step cost: with costCount 500 and money 800 the label shows
		// 500, and with money 300 it shows 300. Only the parameter changes here, not money_.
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
		// Detaches the listener that Start attached.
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
			// There is no return in this branch, but the state stays getted until the coroutine
			// finishes, so the complete check below does not fire on the same click.
			if (asyncActive_.state == PRIVORAActiveState.getted) 
			{
				receiveButton_.GetComponent<Image> ().color = Color.black;
				BtnText_.text=DFCI.DFClocalize("已领取");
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
	/// Claim path for type 1 with activityId 4. On a server error it exits before the state or the
	/// counters are touched.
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
		// The state is set to complete before loadData, so the redraw shows the claimed look and a
		// later click only shows the already-claimed message.
		asyncActive_.state=PRIVORAActiveState.complete;
		loadData(type_,asyncActive_,money_);
		PRIVORACommonConfirmBoard commonConfirmBoard=CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
		StartCoroutine(commonConfirmBoard.loadData(wapper.itemGroupStr));
		yield return new WaitForEndOfFrame();
	}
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
		// The enclosing DrowBoard counts the claimable steps. When the count drops to zero or
		// below, the ActivityAccumulatedCost red point state is changed and the activity board, if
		// one is found, hides its red point.
		var drowboard = this.PRIVORAFindInParents<PRIVORAAccumulatedTop_DrowBoard> ();
		if (drowboard != null) 
		{
			drowboard.getNum--;
			if(drowboard.getNum<=0)
			{
				DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityAccumulatedCost);
				var activit=this.transform.CCFindInParents<PRIVORAAllActivityBoard>();
				if(activit!=null)
				{
					activit.ShowRedPoint(false);
				}
			}
		}
		yield return new WaitForEndOfFrame();
	}
} 
