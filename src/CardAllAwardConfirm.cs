/*
 * Reward claim dialog: loadData records the task id and lists each reward of the group as an
 * accessory row, and the confirm button sends a claim request for that task. On success the dialog
 * syncs the result and asks the CardAllAward panel under the same parent to reload so the slot
 * states update. It then plays a sound and destroys itself; on server error the dialog stays open.
 */
using System;
using System.Collections;
using IFix;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GFDataCenter;

public class CardAllAwardConfirm : CCMaskBehaviour
{

	[SerializeField]
	protected Button confirmButton_;

	[SerializeField]
	protected RectTransform accessoryContentTrans_;

	private int taskId_;

	/// <summary>
	/// Plays the award sound when the dialog appears and hooks up the confirm button.
	/// </summary>
	private void Start()
	{
		if (IFix.WrappersManagerImpl.IsPatched(24975))
		{
			IFix.WrappersManagerImpl.GetPatch(24975).__Gen_Wrap_2(this);
			return;
		}
		CMM.current.playSoundEffect("Audio/commonAward");
		this.confirmButton_.onClick.AddListener(new UnityAction(this.confirmButton_click));
	}

	public IEnumerator loadData(ItemGroup itemGroup, int taskId)
	{
		if (IFix.WrappersManagerImpl.IsPatched(24963))
		{
			return IFix.WrappersManagerImpl.GetPatch(24963).__Gen_Wrap_519(this, itemGroup, taskId);
		}
		return this.doLoadData(itemGroup, taskId);
	}

	/// <summary>
	/// Creates the rows one at a time under accessoryContentTrans_, waiting for each row to load
	/// before starting the next. taskId_ is set first, so confirm claims the right task only after
	/// loadData has run.
	/// </summary>
	private IEnumerator doLoadData(ItemGroup itemGroup, int taskId)
	{
		this.taskId_ = taskId;
		int i = 0;
		int itemCount = itemGroup.groupItems.Length;
		while (i < itemCount)
		{
			ItemGroupItem itemGroupItem = itemGroup.groupItems[i];
			CommonConfirmAccessory commonConfirmAccessory = CMM.current.ui.show<CommonConfirmAccessory>(this.accessoryContentTrans_);
			yield return base.StartCoroutine(commonConfirmAccessory.loadData(itemGroupItem));
			i++;
		}
	}

	private void confirmButton_click()
	{
		if (IFix.WrappersManagerImpl.IsPatched(24976))
		{
			IFix.WrappersManagerImpl.GetPatch(24976).__Gen_Wrap_2(this);
			return;
		}
		base.StartCoroutine(this.OnConfirm());
	}

	protected IEnumerator OnConfirm()
	{
		if (IFix.WrappersManagerImpl.IsPatched(24977))
		{
			return IFix.WrappersManagerImpl.GetPatch(24977).__Gen_Wrap_11(this);
		}
		return this.doConfirm();
	}

	private IEnumerator doConfirm()
	{
		GetCardAccumulatedAwardsWrapper wrapper = new GetCardAccumulatedAwardsWrapper();
		wrapper.taskId = this.taskId_;
		yield return base.StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			yield break;
		}
		wrapper.syncToMemory();
		// Searches the parent's descendants; if no CardAllAward is found there, the refresh is
		// skipped.
		CardAllAward componentInChildren = base.transform.parent.GetComponentInChildren<CardAllAward>();
		if (componentInChildren != null)
		{
			componentInChildren.reload();
		}
		CMM.current.playSoundEffect("Audio/receiveItems");
		// Destroys the dialog immediately, which also stops any coroutines running on it.
		UnityEngine.Object.DestroyImmediate(base.transform.gameObject);
	}
}
