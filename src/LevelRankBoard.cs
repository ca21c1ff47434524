/*
 * Fills a leaderboard list with the player's own row first, followed by the ranked rows. Start
 * wires the rule button and calls onload, which starts receivedRoutine. That routine fetches
 * reward data only while playerClub.levelRankRewardData is null and sets the date text from
 * playerClub. It then requests rank type 22 and rebuilds content_ with one LevelRankItem per
 * frame. Each method runs a registered IFix patch instead of its body when one exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using IFix;

public class LevelRankBoard : MonoBehaviour
{
	private void Start()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23306))
		{
			IFix.WrappersManagerImpl.GetPatch(23306).__Gen_Wrap_2(this);
		}
		else
		{
			this.ruleBtn_.onClick.AddListener(new UnityAction(this.ruleClick));
			this.onload();
		}
	}

	public void onload()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23308))
		{
			IFix.WrappersManagerImpl.GetPatch(23308).__Gen_Wrap_2(this);
		}
		else
		{
			base.StartCoroutine(this.received());
		}
	}

	private IEnumerator received()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23309))
		{
			return (IEnumerator)IFix.WrappersManagerImpl.GetPatch(23309).__Gen_Wrap_11(this);
		}
		return this.receivedRoutine();
	}

	private IEnumerator receivedRoutine()
	{
		// The reward request is skipped when levelRankRewardData is already set, and the board
		// goes straight to the rank request.
		if (GM.current.playerClub.levelRankRewardData == null)
		{
			RankRewardWrapper rankRewardWrapper = new RankRewardWrapper();
			rankRewardWrapper.type = 1;
			rankRewardWrapper.activityId = 11;
			yield return base.StartCoroutine(rankRewardWrapper.sync());
			if (rankRewardWrapper.hasServerError)
			{
				yield break;
			}
			rankRewardWrapper.syncToMemory();
		}
		// An end-time type of 1 hides the date text; any other value shows the start and end times
		// joined by the format string.
		if (GM.current.playerClub.levelRankRewordendTimeType == 1)
		{
			this.timeText_.gameObject.SetActive(false);
		}
		else
		{
			this.timeText_.text = string.Format("{0}至{1}", GM.current.playerClub.levelRankRewordStartTime, GM.current.playerClub.levelRankRewordEndTime);
		}
		GetDifferentRankByTypeWrapper rankWrapper = new GetDifferentRankByTypeWrapper();
		rankWrapper.rankType = 22;
		yield return base.StartCoroutine(rankWrapper.sync());
		// A rank error stops the routine before the old children are removed, so the list keeps
		// its previous rows.
		if (rankWrapper.hasServerError)
		{
			yield break;
		}
		rankWrapper.syncToMemory();
		RankData[] rankDatas = rankWrapper.getRankDatasByRank();
		RankData selfRankData = rankWrapper.selfRankData;
		UIExtend.CCRemoveAllChildren(this.content_);
		if (rankDatas != null)
		{
			// The own row goes first with its flag set to true; a selfRankData whose rankType is
			// -99 is not shown and highlights nothing.
			if (selfRankData != null && selfRankData.rankType != -99)
			{
				CMM.current.ui.show<LevelRankItem>(this.content_).loadData(selfRankData, true);
				yield return new WaitForEndOfFrame();
			}
			for (int i = 0, count = rankDatas.Length; i < count; i++)
			{
				// Rows whose clubName is "NickName" are skipped. The flag is true only where a
				// row's rank equals the own rank: with own rank 5, the list entry with rank 5 is
				// flagged as well.
				if (rankDatas[i].clubName != "NickName")
				{
					CMM.current.ui.show<LevelRankItem>(this.content_).loadData(rankDatas[i], selfRankData != null && selfRankData.rankType != -99 && rankDatas[i].rank == selfRankData.rank);
					// Waiting a frame after each item spreads the creation of a long list across
					// frames.
					yield return new WaitForEndOfFrame();
				}
			}
		}
		yield return null;
	}

	private void ruleClick()
	{
		if (IFix.WrappersManagerImpl.IsPatched(23307))
		{
			IFix.WrappersManagerImpl.GetPatch(23307).__Gen_Wrap_2(this);
		}
		else
		{
			CMM.current.playSoundEffect("Audio/hitButton");
			CMM.current.ui.show<RuleBoard>().onload(13);
		}
	}

	[SerializeField]
	protected RectTransform content_;

	[SerializeField]
	protected Button ruleBtn_;

	[SerializeField]
	protected Text timeText_;
}
