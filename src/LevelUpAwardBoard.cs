/*
 * Lists level-up reward steps in a recycled scroll view. Each enable calls onload, whose routine
 * requests activity 6 and sets the date text. It then clears content_, resets the scrollbar,
 * stores the steps and passes their count to the UIWarpContent found under this object. The warp
 * content calls onInitializeItem for each slot it fills, and that binds steps_[i] to the slot's
 * LevelUpAwardItem. Start wires the rule button, which opens RuleBoard with 10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using IFix;

public class LevelUpAwardBoard : MonoBehaviour
{
	private void Start()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23365))
		{
			IFix.WrappersManagerImpl.GetPatch(23365).__Gen_Wrap_2(this);
		}
		else
		{
			this.ruleBtn_.onClick.AddListener(new UnityAction(this.ruleClick));
		}
	}

	private void OnEnable()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23367))
		{
			IFix.WrappersManagerImpl.GetPatch(23367).__Gen_Wrap_2(this);
		}
		else
		{
			this.onload();
		}
	}

	public void onload()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23368))
		{
			IFix.WrappersManagerImpl.GetPatch(23368).__Gen_Wrap_2(this);
		}
		else
		{
			base.StartCoroutine(this.received());
		}
	}

	private IEnumerator received()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23369))
		{
			return (IEnumerator)IFix.WrappersManagerImpl.GetPatch(23369).__Gen_Wrap_11(this);
		}
		return this.receivedRoutine();
	}

	private IEnumerator receivedRoutine()
	{
		LevelUpForAccumulatedWrapper levelUpWrapper = new LevelUpForAccumulatedWrapper();
		levelUpWrapper.activityId = 6;
		yield return base.StartCoroutine(levelUpWrapper.sync());
		// A server error leaves the previous list, steps and scroll position untouched.
		if (levelUpWrapper.hasServerError)
		{
			yield break;
		}
		levelUpWrapper.syncToMemory();
		if (levelUpWrapper.endTimeType == 1)
		{
			this.monoText_.gameObject.SetActive(false);
		}
		else
		{
			this.monoText_.text = string.Format("{0} 至 {1}", levelUpWrapper.startTime, levelUpWrapper.endTime);
		}
		UIExtend.CCRemoveAllChildren(this.content_);
		// The scrollbar is moved to its end value 1 before the list is rebuilt.
		this.bar_.value = 1f;
		this.steps_ = levelUpWrapper.steps;
		this.warpContent = base.gameObject.transform.GetComponentInChildren<UIWarpContent>();
		// The callback and steps_ are both set before Init, because the slots Init fills are bound
		// through the callback, which indexes steps_.
		this.warpContent.onInitializeItem = new UIWarpContent.OnInitializeItem(this.onInitializeItem);
		this.warpContent.Init(this.steps_.Length);
	}

	private void onInitializeItem(GameObject go, int i)
	{
		if (IFix.WrappersManagerImpl.IsPatched(23373))
		{
			IFix.WrappersManagerImpl.GetPatch(23373).__Gen_Wrap_46(this, go, i);
		}
		else
		{
			// i indexes steps_, so it has to stay below steps_.Length, the count passed to Init.
			go.transform.GetComponent<LevelUpAwardItem>().loadData(this.steps_[i]);
		}
	}

	private void ruleClick()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23366))
		{
			IFix.WrappersManagerImpl.GetPatch(23366).__Gen_Wrap_2(this);
		}
		else
		{
			CMM.current.playSoundEffect("Audio/hitButton");
			CMM.current.ui.show<RuleBoard>().onload(10);
		}
	}

	[SerializeField]
	protected RectTransform content_;

	[SerializeField]
	protected Button ruleBtn_;

	[SerializeField]
	protected Text monoText_;

	[SerializeField]
	protected Scrollbar bar_;

	private UIWarpContent warpContent;

	private AsyncActivities[] steps_;
}
