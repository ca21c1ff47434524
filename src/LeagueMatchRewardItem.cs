/*
 * Shows one claimable reward row for an activity task and lets the player claim it. loadData sets
 * the done marker, the count text, the effect and a grayed icon from the task state, then keeps
 * the task for later clicks. Start wires the button to receiveClick, which only acts in the getted
 * state. It then runs receiveRoutine, which posts the claim, marks the stored task complete,
 * redraws the row through loadData and opens a confirmation panel. Each method runs a registered
 * IFix patch in place of its own body when one exists for its id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using IFix;
using DG.Tweening;

public class LeagueMatchRewardItem : MonoBehaviour
{
	public void loadData(AsyncActivities asyncActivities)
	{
		if (IFix.WrappersManagerImpl.IsPatched(23293))
		{
			IFix.WrappersManagerImpl.GetPatch(23293).__Gen_Wrap_7(this, asyncActivities);
		}
		else
		{
			// okObj_ and numText_ are always opposite, and fxObj_ shows only in the getted state,
			// so a task in any other non-complete state shows just the count.
			this.okObj_.SetActive(asyncActivities.state == ActiveState.complete);
			this.numText_.SetActive(asyncActivities.state != ActiveState.complete);
			this.fxObj_.SetActive(asyncActivities.state == ActiveState.getted);
			if (asyncActivities.state == ActiveState.complete)
			{
				// Each complete load builds a new Material from the Sprites/Gray shader for the
				// item image.
				Material material = new Material(Shader.Find("Sprites/Gray"));
				this.rewardItem_.itemImage_.material = material;
			}
			this.rewardItem_.loadData(asyncActivities.itemGroupStr.firstGroupItem, false);
			this.asyncActivities_ = asyncActivities;
		}
	}

	private void Start()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23297))
		{
			IFix.WrappersManagerImpl.GetPatch(23297).__Gen_Wrap_2(this);
		}
		else
		{
			this.receiveBtn_.onClick.AddListener(new UnityAction(this.receiveClick));
		}
	}

	private void receiveClick()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23298))
		{
			IFix.WrappersManagerImpl.GetPatch(23298).__Gen_Wrap_2(this);
		}
		else
		{
			// Clicks in any other state, including complete, do nothing, so a row already marked
			// complete sends no second claim.
			if (this.asyncActivities_.state == ActiveState.getted)
			{
				base.StartCoroutine(this.receive());
			}
		}
	}

	private IEnumerator receive()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23299))
		{
			return (IEnumerator)IFix.WrappersManagerImpl.GetPatch(23299).__Gen_Wrap_11(this);
		}
		return this.receiveRoutine();
	}

	private IEnumerator receiveRoutine()
	{
		GetLeagueMatchRewardWrapper rewardWrapper = new GetLeagueMatchRewardWrapper();
		rewardWrapper.activityId = 7;
		rewardWrapper.taskId = this.asyncActivities_.taskId;
		yield return base.StartCoroutine(rewardWrapper.sync());
		// On a server error the routine stops before syncToMemory, leaving the stored task and the
		// row unchanged.
		if (rewardWrapper.hasServerError)
		{
			yield break;
		}
		rewardWrapper.syncToMemory();
		// Setting the state before loadData makes the row redraw as complete: check mark shown,
		// count and effect hidden, icon grayed.
		this.asyncActivities_.state = ActiveState.complete;
		this.loadData(this.asyncActivities_);
		RechargeGiftItemConfirm rechargeGiftItemConfirm = CMM.current.ui.show<RechargeGiftItemConfirm>();
		// The panel is filled from itemGroupStr in the server response, not from the task's own
		// item group.
		base.StartCoroutine(rechargeGiftItemConfirm.onLoadData(rewardWrapper.itemGroupStr));
		yield return new WaitForEndOfFrame();
	}

	[SerializeField]
	protected GameObject numText_;

	[SerializeField]
	protected GameObject okObj_;

	[SerializeField]
	protected GameObject fxObj_;

	[SerializeField]
	protected RewardItem rewardItem_;

	[SerializeField]
	protected Button receiveBtn_;

	private AsyncActivities asyncActivities_;
}
