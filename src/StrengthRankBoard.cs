/*
 * On start, the board claims rank rewards first if the club has no strength rank reward data, then
 * shows the reward time range and fetches rank type 2. The list is rebuilt with the player's own
 * entry first and then each ranked entry, flagging the one whose rank equals the player's. One row
 * is added per frame. closeFx closes every StepUpgradeFX under the board.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StrengthRankBoard : MonoBehaviour
{
	[SerializeField]
	protected RectTransform content_;

	[SerializeField]
	protected Button ruleBtn_;

	[SerializeField]
	protected Text timeText_;

	void Start()
	{
		this.ruleBtn_.onClick.AddListener(ruleClick);
		onload();
	}

	public void onload()
	{
		StartCoroutine(received());
	}

	private IEnumerator received()
	{
		// The reward claim runs only while strengthRankRewardData is null, and it must finish
		// before the time fields are read.
		if (GM.current.playerClub.strengthRankRewardData == null)
		{
			//先领取奖励在刷新
			var rewordedWrapper = new RankRewardWrapper();
			rewordedWrapper.type = 2;// type=2 表示奖励
			rewordedWrapper.activityId = 11;
			yield return this.StartCoroutine(rewordedWrapper.sync());
			if (rewordedWrapper.hasServerError) yield break;
			rewordedWrapper.syncToMemory();
			rewordedWrapper = null;
		}

		//reord时间
		if (GM.current.playerClub.levelRankRewordendTimeType == 1)
		{
			// An endTimeType of 1 hides the time text; otherwise it shows the start and end times.
			this.timeText_.gameObject.SetActive(false);
		}
		else {
			this.timeText_.text = string.Format("{0}至{1}", GM.current.playerClub.levelRankRewordStartTime, GM.current.playerClub.levelRankRewordEndTime);
		}
		var wrapper = new GetDifferentRankByTypeWrapper();
		wrapper.rankType = 2;
		yield return this.StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError) yield break;
		wrapper.syncToMemory();

		var rankDatas = wrapper.getRankDatasByRank();
		var selfRankData = wrapper.selfRankData;
		this.content_.CCRemoveAllChildren();
		// If no ranking list comes back, the content stays empty, including the own entry.
		if (rankDatas != null)
		{
			//self
			if (selfRankData != null && selfRankData.rankType != -99)
			{
				// The own entry is added only when it exists and its rankType is not -99.
				CMM.current.ui.show<StrengthRankItem>(content_).loadData(selfRankData, true);
				yield return new WaitForEndOfFrame();
			}
			
			for (int i = 0, imax = rankDatas.Length; i < imax; i++)
			{
				// Entries whose clubName is the literal "NickName" are skipped.
				if (rankDatas[i].clubName != "NickName")
				{
					// The flag repeats the own-entry check and also requires the ranks to be
					// equal; for example, an own rank of 5 flags only the entry with rank 5.
					CMM.current.ui.show<StrengthRankItem>(content_).loadData(rankDatas[i], selfRankData != null && selfRankData.rankType != -99 && rankDatas[i].rank == selfRankData.rank);
					// Waiting one frame after each row spreads row creation across frames.
					yield return new WaitForEndOfFrame();
				}
			}
		}
		yield return null;
	}

	private void ruleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<RuleBoard>().onload(14);
	}

	public void closeFx()
	{
		foreach (var child in this.GetComponentsInChildren<StepUpgradeFX>())
		{
			child.transform.CCClose();
		}
	}
}
