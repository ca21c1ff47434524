/*
 * Shows a ranking list for ladder, tactician or tactician cup rankings. LoadRankData sets the
 * title and the header variant, then a coroutine fetches ranks. IELoad rebuilds the rows with the
 * player's own entry first. A missing or empty list shows a tip text instead of rows.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LadderTournamentRankBoard : CCMaskBehaviour
{
	[SerializeField]
	private Text tip_;

	[SerializeField]
	private Text title_;

	[SerializeField]
	private RectTransform conTrans_;

	private HotspotRankType type_;

	[SerializeField]
	protected GameObject titleObj1_;

	[SerializeField]
	protected GameObject titleObj2_;

	public void LoadRankData(HotspotRankType type)
	{
		type_ = type;
		// Cup rankings show the second header object; the other two types share the first.
		titleObj1_.gameObject.SetActive(type_ != HotspotRankType.TacticianRankCup);
		titleObj2_.gameObject.SetActive(type_ == HotspotRankType.TacticianRankCup);
		switch (type)
		{
		case HotspotRankType.LadderTournamentRank:
			title_.text = "天梯大战排行榜";
			StartCoroutine(LadderTournamentRank());
			break;
		case HotspotRankType.TacticianRank:
			title_.text = "战术大师排行榜";
			StartCoroutine(TacticianRank());
			break;
		// Shares TacticianRank; the player club's tacticianCupMatch flag, sent with the request,
		// decides whether cup or regular ranks return.
		case HotspotRankType.TacticianRankCup:
			title_.text = "战术大师杯赛排行榜";
			StartCoroutine(TacticianRank());
			break;
		}
	}

	private IEnumerator LadderTournamentRank()
	{
		GetSuperArenaRankWrapper getRank = new GetSuperArenaRankWrapper();
		yield return StartCoroutine(getRank.sync());
		if (!getRank.hasServerError)
		{
			getRank.syncToMemory();
			// When the list is null or empty, the previous rows are not cleared; only the tip is
			// shown.
			if (getRank.superArenaDataList != null && getRank.superArenaDataList.Length != 0)
			{
				tip_.gameObject.SetActive(false);
				StartCoroutine(IELoad(getRank.mySuperArenaData, getRank.superArenaDataList));
			}
			else
			{
				tip_.text = "暂无天梯大战排行信息！";
				tip_.gameObject.SetActive(true);
			}
		}
	}

	private IEnumerator TacticianRank()
	{
		GetTacticianRankWrapper getRank = new GetTacticianRankWrapper();
		getRank.cupMatch = GM.current.playerClub.tacticianCupMatch;
		yield return StartCoroutine(getRank.sync());
		if (!getRank.hasServerError)
		{
			getRank.syncToMemory();
			if (getRank.tacticianDataList != null && getRank.tacticianDataList.Length != 0)
			{
				tip_.gameObject.SetActive(false);
				LadderTournamentRankBoard ladderTournamentRankBoard = this;
				LadderTournamentRankBoard ladderTournamentRankBoard2 = this;
				TacticianData myTacticianData = getRank.myTacticianData;
				SuperArenaData[] tacticianDataList = getRank.tacticianDataList;
				// myTacticianData is passed in as the SuperArenaData parameter that IELoad
				// expects.
				ladderTournamentRankBoard.StartCoroutine(ladderTournamentRankBoard2.IELoad(myTacticianData, tacticianDataList));
			}
			else
			{
				tip_.text = "暂无战术大师排行信息！";
				tip_.gameObject.SetActive(true);
			}
		}
	}

	private IEnumerator IELoad(SuperArenaData mySuperArenaData, SuperArenaData[] superArenaDataList)
	{
		UIExtend.CCRemoveAllChildren(conTrans_);
		// The own row is added only when present with a nonzero rank, and it is loaded with the
		// true flag; list rows get false.
		if (mySuperArenaData != null && mySuperArenaData.rank != 0)
		{
			CMM.current.ui.show<LadderTournamentRankItem>(conTrans_).load(mySuperArenaData, type_, true);
		}
		for (int i = 0; i < superArenaDataList.Length; i++)
		{
			// Entries with rank 0 or below are skipped, but the loop still waits a frame for each
			// of them.
			if (superArenaDataList[i].rank > 0)
			{
				CMM.current.ui.show<LadderTournamentRankItem>(conTrans_).load(superArenaDataList[i], type_, false);
			}
			yield return new WaitForEndOfFrame();
		}
	}
}
