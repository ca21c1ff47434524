/*
 * Shows one growth reward entry and lets the player claim it. loadData caches the entry's state,
 * shows Images[index], fills the texts and tints the button. click picks a path by that cached
 * state, and only getted sends a claim request. A successful claim marks the entry complete,
 * redraws it, updates the red point, opens a confirm board with the returned items and reloads the
 * parent PRIVORAGrowUpAwardBoard.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PRIVORAGrowUpAwardItem : MonoBehaviour
{
	[SerializeField]
	protected Text number_;

	[SerializeField]
	protected Text name_;

	[SerializeField]
	protected GameObject[] Images;

	[SerializeField]
	protected Button btn_;
	[SerializeField]
	protected GameObject effect;
	public PRIVORAAsyncActivities asyncActivities_;
	/// <summary>
	/// Copy of the state taken at the last loadData; click reads this rather than
	/// asyncActivities_.state, so the two agree only after loadData runs again.
	/// </summary>
	PRIVORAActiveState state_;
	int index_ = 0;

	void Start()
	{
		btn_.onClick.AddListener(click);
	}

	// 加载数据
	public void loadData(PRIVORAAsyncActivities asyncActivities, int index)
	{
		index_ = index;
		state_ = asyncActivities.state;
		// 更新页面显示
		for (int i = 0; i < Images.Length; ++i)
		{
			Images[i].SetActive(false);
		}
		Images[index].SetActive(true);

		number_.text = string.Format("x{0}", asyncActivities.itemGroupStr.firstGroupItem.number);

		name_.text = string.Format(DFCI.DFClocalize("达到{0}级即可领取"), asyncActivities.costCount);
		asyncActivities_ = asyncActivities;
		// 初始化状态
		if (state_ == PRIVORAActiveState.complete)
		{
			btn_.GetComponent<Image>().color = Color.black;
			effect.SetActive(false);
		}
		else if (state_ == PRIVORAActiveState.getted)
		{
			btn_.GetComponent<Image>().color = Color.white;
			effect.SetActive(true);
		}
		else if (state_ == PRIVORAActiveState.none)
		{
			btn_.GetComponent<Image>().color = Color.black;
			effect.SetActive(false);
		}
	}

	void click()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		if (state_ == PRIVORAActiveState.getted)
		{
			StartCoroutine(getBtn_Click());
		}
		else if (state_ == PRIVORAActiveState.complete)
		{
			readyGetBtn_Click();
		}
		else if (state_ == PRIVORAActiveState.none)
		{
			cantGetBtn_Click();
		}
	}

	// 不可领取
	private void cantGetBtn_Click()
	{
		CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("未达到领取条件"), 1.5f);
	}

	// 已领取
	private void readyGetBtn_Click()
	{
		CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已领取该奖励"), 1.5f);
	}

	// 直接领取
	private IEnumerator getBtn_Click()
	{
		// The reply is written to memory only when the server reports no error; on error the entry
		// keeps its state and nothing is redrawn.
		DFCgetLevelDiamondAccumulatedAwardsWrapper syncData = new DFCgetLevelDiamondAccumulatedAwardsWrapper();
		syncData.activityId = 10;
		syncData.taskId = asyncActivities_.taskId;
		yield return StartCoroutine(syncData.sync());

		if (syncData.hasServerError)
			yield break;
		syncData.syncToMemory();

		// The state is set before loadData so the cached state_ becomes complete and a second
		// click shows the already-claimed message instead of claiming again.
		asyncActivities_.state = PRIVORAActiveState.complete;
		loadData(asyncActivities_, index_);
		refreshRedPoint();

		PRIVORACommonConfirmBoard confirmBoard = CMM.current.ui.showPRIVORAScale<PRIVORACommonConfirmBoard>("Prefabs/Common/");
		StartCoroutine(confirmBoard.loadData(syncData.itemGroupStr));

		transform.GetComponentInParent<PRIVORAGrowUpAwardBoard>().onload();
	}

	private void refreshRedPoint()
	{
		// Checks every PRIVORAGrowUpAwardItem under the same parent, this one included; the red
		// point is cleared only when none of them is still getted.
		PRIVORAGrowUpAwardItem[] items = transform.parent.GetComponentsInChildren<PRIVORAGrowUpAwardItem>();
		bool hasState = false;
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i].asyncActivities_.state == PRIVORAActiveState.getted)
			{
				hasState = true;
				break;
			}
		}
		if (hasState == false)
		{
			DFCGM.current.PRIVORAPlayerClub.ChangeRedPointState(PRIVORARedPointType.ActivityGrowthFund);
			PRIVORAAllActivityBoard allActivityBoard = UIExtend.CCFindInParents<PRIVORAAllActivityBoard>(transform);
			if (allActivityBoard != null)
			{
				allActivityBoard.ShowRedPoint(false);
			}
		}
	}
}
