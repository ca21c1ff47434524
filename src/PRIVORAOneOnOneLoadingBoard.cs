/*
 * Drives the loading screen shown before the 1V1 lineup board. Awake resets battle state and
 * clears every board. For a club that is not yet qualified, it builds a local tutorial lineup and
 * rank list and sets the progress target to 100 right away. Otherwise it joins the server room and
 * raises the target to 100 only once the join succeeds, then loads the rank list. LateUpdate moves
 * the bar one step per frame toward the target. When the count reaches 100 it opens the lineup
 * board once and closes this screen. progress is written by Awake and IEJoinRoom and read by
 * LateUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAOneOnOneLoadingBoard : MonoBehaviour
{
	[SerializeField]
	protected Slider slider_;

	[SerializeField]
	protected RectTransform rankRectTransform;

	/// <summary>
	/// Cleared once the lineup board is opened, so LateUpdate opens it only once.
	/// </summary>
	bool isStart = true;
	/// <summary>
	/// Ceiling the bar may climb to. While the room join is pending it is 80, so the counter stops
	/// at 81 and the slider is set from 81/80.
	/// </summary>
	int progress = 80;
	/// <summary>
	/// Counter advanced by one each frame from 20. It hits 100 only after progress becomes 100.
	/// </summary>
	int loadingProgress = 20;
	/// <summary>
	/// Replaced in loadNoviceData when a tutorial lineup applies.
	/// </summary>
	PRIVORANoviceData noviceData = new PRIVORANoviceData();

	void Awake()
	{
		// The club state is reset and every board cleared before either loading path starts.
		DFCGM.current.PRIVORAPlayerClub.lastBattleWin = true;
		DFCGM.current.PRIVORAPlayerClub.synLineupData();
		CMM.current.ui.ClearAllBoards();

		DFCGM.current.PRIVORAPlayerClub.notifyClubEntryQualifyMatch = null;
		// Unqualified clubs skip the server entirely. Their data is built locally and the bar may
		// fill straight to 100.
		if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
		{
			loadNoviceData();
			progress = 100;
			return;
		}
		StartCoroutine(IEJoinRoom());
	}

	private IEnumerator IEJoinRoom()
	{
		PRIVORAJoinRoomWrapper wrapper = new PRIVORAJoinRoomWrapper();
		wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		wrapper.roomId = DFCGM.current.PRIVORAPlayerClub.roomId;
		yield return StartCoroutine(wrapper.sync());

		if (wrapper.hasServerError)
		{
			// On a join failure progress stays at 80, so the lineup never opens. The queue flag is
			// cleared and the screen closes.
			DFCGM.current.PRIVORAPlayerClub.isQualifyWait = false;
			UIDFCExtend.PRIVORAClose(this.transform, true);
			yield break;
		}
		wrapper.syncToMemory();
		// Set before the rank request, so the lineup can open whatever the rank call returns.
		progress = 100;
		StartCoroutine(IEloadRank());
	}

	private IEnumerator IEloadRank()
	{
		PRIVORAGetRankListInfoWrapper wrapper = new PRIVORAGetRankListInfoWrapper();
		wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		yield return StartCoroutine(wrapper.sync());

		if (wrapper.hasServerError)
		{
			// A rank error only clears the queue flag. The bar still completes and the lineup
			// still opens.
			DFCGM.current.PRIVORAPlayerClub.isQualifyWait = false;
			yield break;
		}

		wrapper.syncToMemory();

		loadRank(wrapper.rankListInfo);
	}

	void LateUpdate()
	{
		if (isStart)
		{
			if (loadingProgress <= progress)
			{
				loadingProgress++;
				// With progress at 100, frame n after the start shows (20+n)/100, so the bar fills
				// in 80 frames.
				slider_.value = loadingProgress / (float)progress;
				if (loadingProgress == 100)
				{
					slider_.value = loadingProgress / (float)progress;
					loadLineup();
					isStart = false;
				}
			}
		}
	}

	void loadLineup()
	{
		PRIVORALineupBoard privoraLineupBoard = CMM.current.ui.show<PRIVORALineupBoard>("Prefabs/UI/Lineup/");
		// In the novice path, lineup, cards and matchType here are the ones written by
		// loadNoviceData.
		privoraLineupBoard.loadData(DFCGM.current.PRIVORAPlayerClub.lineup, DFCGM.current.PRIVORAPlayerClub.cards, (PRIVORALineupMatchType)DFCGM.current.PRIVORAPlayerClub.matchType);

		DFCGM.current.lastShowBoard = "PRIVORALineupBoard";
		DFCGM.current.lastShowBoardPath = "Prefabs/UI/Lineup/";

		if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
		{
			privoraLineupBoard.privoRaLineupBoardTop_.loadPRIVORANoviceData(noviceData);
		}
		UIDFCExtend.PRIVORAClose(this.transform, true);
	}

	private void loadRank(PRIVORARankClubInfo[] rankListInfo)
	{
		// Slots are filled by index. rankListInfo must not have more entries than there are child
		// slots, and extra slots keep their old data.
		PRIVORALoadingRankPlayerInfo[] privoraCommandMatchSetInfos = rankRectTransform.GetComponentsInChildren<PRIVORALoadingRankPlayerInfo>();

		if (rankListInfo != null)
		{
			for (int i = 0; i < rankListInfo.Length; i++)
			{
				privoraCommandMatchSetInfos[i].loadData(rankListInfo[i]);
			}
		}
	}

	void loadNoviceData()
	{
		// If neither tutorial lineup applies, the default empty PRIVORANoviceData from the field is
		// used.
		if (DFCGM.current.PRIVORAPlayerClub.isQualifyLineup1())
		{
			noviceData = PRIVORAEntityFactory.create<PRIVORANoviceData>(1);
		}
		else if (DFCGM.current.PRIVORAPlayerClub.isQualifyLineup2())
		{
			noviceData = PRIVORAEntityFactory.create<PRIVORANoviceData>(2);
		}

		PRIVORALineup lineup = new PRIVORALineup();
		// Eleven starting slots. The copy loop uses the source length, so a source longer than 11
		// would overflow.
		lineup.cardStartingIds = new int[11];
		lineup.captainCardId = noviceData.dFCNPCTeamovice.captainCardId;
		lineup.coachId = noviceData.dFCNPCTeamovice.coachId;
		lineup.formationId = noviceData.dFCNPCTeamovice.formationId;
		lineup.freeKickCardId = noviceData.dFCNPCTeamovice.freeKickCardId;
		lineup.leftCornerKickCardId = noviceData.dFCNPCTeamovice.leftCornerKickCardId;
		lineup.leftLineThrowCardId = noviceData.dFCNPCTeamovice.leftLineThrowCardId;
		lineup.penaltyKickCardId = noviceData.dFCNPCTeamovice.penaltyKickCardId;
		lineup.rightCornerKickCardId = noviceData.dFCNPCTeamovice.rightCornerKickCardId;
		lineup.rightLineThrowCardId = noviceData.dFCNPCTeamovice.rightLineThrowCardId;
		lineup.strength = noviceData.dFCNPCTeamovice.strength;
		lineup.tacticsAttackId = noviceData.dFCNPCTeamovice.tacticsAttackId;
		lineup.tacticsDefendId = noviceData.dFCNPCTeamovice.tacticsDefendId;
		lineup.newTacticsAttackId = noviceData.dFCNPCTeamovice.newTacticsAttackId;
		lineup.newTacticsDefendId = noviceData.dFCNPCTeamovice.newTacticsDefendId;
		for (int i = 0, imax = noviceData.dFCNPCTeamovice.cardStartingIds.Length; i < imax; i++)
		{
			lineup.cardStartingIds[i] = noviceData.dFCNPCTeamovice.cardStartingIds[i];
		}
		DFCGM.current.PRIVORAPlayerClub.lineup = lineup;
		DFCGM.current.PRIVORAPlayerClub.cards = noviceData.getSelfAllcard();
		DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Novice;
		DFCGM.current.PRIVORAPlayerClub.myMatchCurrency = noviceData.tacticsCurrency;
		List<PRIVORARankClubInfo> privoRaRankClubInfoList = new List<PRIVORARankClubInfo>();
		// Eight entries. Index 0 is the player, and indexes 1 to 7 take enemyLineupNames[0] to
		// [6].
		for (int i = 0; i < 8; i++)
		{
			PRIVORARankClubInfo privoRaRankClubInfo = new PRIVORARankClubInfo();
			if (i == 0)
			{
				privoRaRankClubInfo.name = DFCGM.current.PRIVORAPlayerClub.name;
				privoRaRankClubInfo.clubId = DFCGM.current.PRIVORAPlayerClub.id;
			}
			else
			{
				privoRaRankClubInfo.name = noviceData.enemyLineupNames[i - 1];
			}

			privoRaRankClubInfo.rank = i + 1;
			privoRaRankClubInfo.clubLevel = 1;
			privoRaRankClubInfo.leagueLevel = 1;
			privoRaRankClubInfo.vipLevel = 0;
			privoRaRankClubInfo.score = 0;
			privoRaRankClubInfo.isEnemy = 0;
			privoRaRankClubInfo.dieOut = 0;
			privoRaRankClubInfo.borderId = 25;
			// Before guide 506 is passed, rank 2 (i == 1) is flagged as the enemy. After it, rank
			// 3 (i == 2) is.
			if ((!DFCGM.current.PRIVORAPlayerClub.passGuide(506) && i == 1) || (DFCGM.current.PRIVORAPlayerClub.passGuide(506) && i == 2))
			{
				privoRaRankClubInfo.isEnemy = 1;
			}
			if (i == 0)
			{
				privoRaRankClubInfo.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
			}
			else
			{
				// Each opponent's badge id equals its index, from 1 to 7.
				privoRaRankClubInfo.badgeId = i;
			}
			if (DFCGM.current.PRIVORAPlayerClub.passGuide(506) && i == 0)
			{
				// After guide 506 the player's row starts with a score of 8, and every other row
				// keeps 0.
				privoRaRankClubInfo.score = 8;
			}
			privoRaRankClubInfoList.Add(privoRaRankClubInfo);
		}
		DFCGM.current.PRIVORAPlayerClub.privoRaRankClubInfos = privoRaRankClubInfoList.ToArray();

		loadRank(DFCGM.current.PRIVORAPlayerClub.privoRaRankClubInfos);

		// Two armor items are added only after guide 506. Otherwise privoRaLineupItems is left as
		// it was.
		if (DFCGM.current.PRIVORAPlayerClub.passGuide(506))
		{
			List<PRIVORALineupItem> itemList = new List<PRIVORALineupItem>();
			PRIVORALineupItem firstArmor = new PRIVORALineupItem();
			firstArmor.id = 1;
			firstArmor.itemId = 50001;
			firstArmor.itemType = PRIVORAClassType.PRIVORACoreGameArmor;
			itemList.Add(firstArmor);
			PRIVORALineupItem secondArmor = new PRIVORALineupItem();
			secondArmor.id = 2;
			secondArmor.itemId = 40010;
			secondArmor.itemType = PRIVORAClassType.PRIVORACoreGameArmor;
			itemList.Add(secondArmor);

			DFCGM.current.PRIVORAPlayerClub.privoRaLineupItems = itemList.ToArray();
		}

		// These calls follow the assignments above, since getPracticeFetters reads the new
		// lineup's cardStartingIds and cards.
		DFCGM.current.PRIVORAPlayerClub.splitItems();
		DFCGM.current.getPracticeFetters(DFCGM.current.PRIVORAPlayerClub.matchAttrs, DFCGM.current.PRIVORAPlayerClub.lineup.cardStartingIds, DFCGM.current.PRIVORAPlayerClub.cards, DFCGM.current.PRIVORAPlayerClub.fetterOpen);
	}
}
