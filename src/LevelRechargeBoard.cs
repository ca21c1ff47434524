/*
 * Shows the level-recharge activity: its date range, with one LevelRechargeItem per step. OnEnable
 * calls onload each time the board is enabled. LevelRechargeItem also calls onload after a
 * successful payment, so the data is fetched and rebound in both cases. Start only wires the rule
 * button, which opens RuleBoard with 29.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using IFix;

public class LevelRechargeBoard : MonoBehaviour
{
	private void Start()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23325))
		{
			IFix.WrappersManagerImpl.GetPatch(23325).__Gen_Wrap_2(this);
		}
		else
		{
			this.ruleBtn_.onClick.AddListener(new UnityAction(this.ruleClick));
		}
	}

	private void OnEnable()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23327))
		{
			IFix.WrappersManagerImpl.GetPatch(23327).__Gen_Wrap_2(this);
		}
		else
		{
			this.onload();
		}
	}

	public void onload()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23328))
		{
			IFix.WrappersManagerImpl.GetPatch(23328).__Gen_Wrap_2(this);
		}
		else
		{
			base.StartCoroutine(this.received());
		}
	}

	private IEnumerator received()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23329))
		{
			return (IEnumerator)IFix.WrappersManagerImpl.GetPatch(23329).__Gen_Wrap_11(this);
		}
		return this.receivedRoutine();
	}

	private IEnumerator receivedRoutine()
	{
		LevelRechargeWrapper rechargeWrapper = new LevelRechargeWrapper();
		rechargeWrapper.activityId = 26;
		yield return base.StartCoroutine(rechargeWrapper.sync());
		// On a server error nothing is redrawn, and the items keep whatever they showed before.
		if (rechargeWrapper.hasServerError)
		{
			yield break;
		}
		rechargeWrapper.syncToMemory();
		// An end-time type of 1 hides the date text; otherwise it shows the start and end
		// separated by the format string.
		if (rechargeWrapper.endTimeType == 1)
		{
			this.monoText_.gameObject.SetActive(false);
		}
		else
		{
			this.monoText_.text = string.Format("{0} 至 {1}", rechargeWrapper.startTime, rechargeWrapper.endTime);
		}
		// Items are not created here. The steps are bound to the LevelRechargeItem children
		// already under content_, found in hierarchy order and active only, so step i goes to the
		// i-th child. There must be at least as many children as steps.
		this.levelRechargeItem_ = this.content_.GetComponentsInChildren<LevelRechargeItem>();
		for (int i = 0; i < rechargeWrapper.steps.Length; i++)
		{
			this.levelRechargeItem_[i].loadData(rechargeWrapper.steps[i]);
		}
	}

	private void ruleClick()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23326))
		{
			IFix.WrappersManagerImpl.GetPatch(23326).__Gen_Wrap_2(this);
		}
		else
		{
			CMM.current.playSoundEffect("Audio/hitButton");
			CMM.current.ui.show<RuleBoard>().onload(29);
		}
	}

	[SerializeField]
	protected RectTransform content_;

	[SerializeField]
	protected Button ruleBtn_;

	[SerializeField]
	protected Text monoText_;

	private LevelRechargeItem[] levelRechargeItem_;
}
