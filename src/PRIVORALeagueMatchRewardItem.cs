/*
 * Draws one league match reward step and lets the player claim it. loadData sets the done mark,
 * the count and the effect from the step's state and keeps the step. A click starts a claim only
 * while the state is getted. A successful reply marks the step complete, redraws it and opens a
 * confirm window with the returned items.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORALeagueMatchRewardItem : MonoBehaviour
{
	[SerializeField]
	protected GameObject numText_;

	[SerializeField]
	protected GameObject okObj_;

	[SerializeField]
	protected GameObject fxObj_;

	[SerializeField]
	protected PRIVORADisplayItem rewardItem_;

	[SerializeField]
	protected Button receiveBtn_;

	PRIVORAAsyncActivities asyncActivities_;

	void Start()
	{
		receiveBtn_.onClick.AddListener(receiveClick);
	}

	public void loadData(PRIVORAAsyncActivities asyncActivities)
	{
		okObj_.SetActive(asyncActivities.state == PRIVORAActiveState.complete);
		numText_.SetActive(asyncActivities.state != PRIVORAActiveState.complete);
		fxObj_.SetActive(asyncActivities.state == PRIVORAActiveState.getted);
		if (asyncActivities.state == PRIVORAActiveState.complete)
		{
			rewardItem_.SetGray();
		}
		rewardItem_.loadData(asyncActivities.itemGroupStr.firstGroupItem, false, false);

		asyncActivities_ = asyncActivities;
	}

	void receiveClick()
	{
		if (asyncActivities_.state == PRIVORAActiveState.getted)
		{
			StartCoroutine(receive());
		}
	}

	IEnumerator receive()
	{
		PRIVORAGetLeagueMatchRewardWrapper syncData = new PRIVORAGetLeagueMatchRewardWrapper();
		syncData.activityId = 7;
		syncData.taskId = asyncActivities_.taskId;
		yield return StartCoroutine(syncData.sync());


		if (syncData.hasServerError)
			yield break;
		syncData.syncToMemory();

		// Setting complete before loadData shows the done mark and the gray reward, and later
		// clicks then do nothing.
		asyncActivities_.state = PRIVORAActiveState.complete;
		loadData(asyncActivities_);

		PRIVORARechargeGiftItemConfirm giftItemConfirm = CMM.current.ui.show<PRIVORARechargeGiftItemConfirm>("Prefabs/UI/Active/");
		StartCoroutine(giftItemConfirm.onLoadData(syncData.itemGroupStr));
		yield return new WaitForEndOfFrame();
	}
}
