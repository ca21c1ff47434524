/*
 * Fetches the league match rewards from the server on Start or on each onload call. Shows the
 * period unless endTimeType is 1. Rebuilds content_ with one PRIVORALeagueMatchRewardItem per
 * returned step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORALeagueMatchRewardBoard : MonoBehaviour
{
	[SerializeField]
	protected Button rechargeBtn_;

	[SerializeField]
	protected Text timeText_;

	[SerializeField]
	protected RectTransform content_;

	void Start()
	{
		rechargeBtn_.onClick.AddListener(rechargeClick);
		onload();
	}

	public void onload()
	{
		StartCoroutine(received());
	}

	IEnumerator received()
	{
		PRIVORALeagueMatchRewardWrapper syncData = new PRIVORALeagueMatchRewardWrapper();
		syncData.activityId = 7;
		yield return StartCoroutine(syncData.sync());

		if (syncData.hasServerError)
			yield break;
		syncData.syncToMemory();

		if (syncData.endTimeType == 1)
		{
			timeText_.gameObject.SetActive(false);
		}
		else
		{
			timeText_.text = string.Format("{0}至{1}", syncData.startTime, syncData.endTime);
		}

		// Old rows are removed first so that repeated onload calls do not stack duplicate rows.
		content_.PRIVORARemoveAllChildren();

		int l = syncData.steps.Length;
		for (int i = 0; i < l; i++)
		{
			CMM.current.ui.show<PRIVORALeagueMatchRewardItem>("Prefabs/UI/Active/", content_).loadData(syncData.steps[i]);
		}
	}

	private void rechargeClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
	}
}
