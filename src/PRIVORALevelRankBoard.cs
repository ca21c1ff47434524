/*
 * Shows the level rank activity's period and opens its rules. received may fetch the rank reward
 * data, then reads the start time, end time and end time type from the player club in memory. It
 * hides the time text when the type is 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PRIVORALevelRankBoard : MonoBehaviour
{
	[SerializeField]
	protected RectTransform content_;
	
	[SerializeField]
	protected Button ruleBtn_;

	[SerializeField]
	protected Text timeText_;

	void Start()
	{
		ruleBtn_.onClick.AddListener(ruleClick);
		onload();
	}

	public void onload()
	{
		StartCoroutine(received());
	}

	IEnumerator received()
	{
		// The server is asked only while the cached levelRankRewardData is null. After that the
		// period comes from the values cached in memory.
		if (DFCGM.current.PRIVORAPlayerClub.levelRankRewardData == null)
		{
			PRIVORARankRewardWrapper syncData2 = new PRIVORARankRewardWrapper();
			syncData2.type = 1;
			syncData2.activityId = 11;
			yield return StartCoroutine(syncData2.sync());

			// On a server error the coroutine ends before the time text is touched, so it keeps
			// its previous content.
			if (syncData2.hasServerError)
				yield break;
			syncData2.syncToMemory();
		}

		if (DFCGM.current.PRIVORAPlayerClub.levelRankRewordendTimeType == 1)
		{
			timeText_.gameObject.SetActive(false);
		}
		else
		{
			timeText_.text = string.Format("{0}至{1}", 
				                DFCGM.current.PRIVORAPlayerClub.levelRankRewordStartTime, 
				                DFCGM.current.PRIVORAPlayerClub.levelRankRewordEndTime);
		}
		yield return null;
	}

	void ruleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		PRIVORARuleBoard ruleBoard = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
		ruleBoard.load(PRIVORARuleType.LevelRank);
		ruleBoard.setTitleText(DFCI.DFClocalize("活动说明"));
	}
}
