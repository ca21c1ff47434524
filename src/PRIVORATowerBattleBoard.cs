/*
 * Runs the battle button on the tower-challenge board. loadData must run first: it stores the
 * lineup board, tower data, tower info and activity id, and puts the tower's cards and a match
 * currency value on the player club. A click checks the starting cards, then starts a coroutine.
 * The coroutine saves the lineup, asks the server to start the challenge, builds both teams' data
 * on the player club and loads the core game scene. FixedUpdate copies the club's match currency
 * into the label only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PRIVORATowerBattleBoard:MonoBehaviour {
	[SerializeField]protected Text tacticsCurrencyTxt;
	[SerializeField]protected Button btnBattle_;

	private PRIVORALineupBoard lineupBoard_;
	private PRIVORATowerData towerData_;
	private PRIVORATowerInfo towerInfo_;
	private int activityId_;
	/// <summary>
	/// Starts at 0, so the label is first written on the first FixedUpdate where the club currency
	/// differs from 0.
	/// </summary>
	private int tacticsCurrency = 0;
	/// <summary>
	/// Re-entry guard. SyncClick sets it on entry and clears it on a server error or after the
	/// scene load call, so repeated clicks start no second challenge.
	/// </summary>
	private bool isClick =false;

	void Start()
	{
		btnBattle_.onClick.AddListener(battleClick);
	}
	public void loadData(PRIVORALineupBoard lineupBoard,PRIVORATowerData towerData,PRIVORATowerInfo towerInfo ,int activityId)
	{
		// Sets the club's match currency to 99999, which FixedUpdate then shows in the label.
		DFCGM.current.PRIVORAPlayerClub.myMatchCurrency = 99999;
		lineupBoard_ = lineupBoard;
		towerData_ = towerData;
		towerInfo_ = towerInfo;
		activityId_ = activityId;
		DFCGM.current.PRIVORAPlayerClub.npcCards = towerData.getAllcard();
	}
	void FixedUpdate()
	{
		if(tacticsCurrency != DFCGM.current.PRIVORAPlayerClub.myMatchCurrency)
		{
			tacticsCurrency = DFCGM.current.PRIVORAPlayerClub.myMatchCurrency;
			tacticsCurrencyTxt.text = tacticsCurrency.ToString();
		}
	}

	private void battleClick()
	{
		// If any starting card is flagged as used up, the battle does not start and a message
		// shows for 1.5 seconds.
		if(haveNoPowerCard(lineupBoard_.generateStartingCards()))
		{
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize("请替换掉场上比赛次数已用尽的球员"), 1.5f);
			return;
		}
		StartCoroutine(SyncClick());
	}
	/// <summary>
	/// Returns true at the first card whose useFlag is 0. An empty array returns false.
	/// </summary>
	bool haveNoPowerCard(PRIVORACard[] cards)
	{
		for (int i = 0; i < cards.Length; i++) {
			if (cards [i].useFlag == 0)
				return true;
		}
		return false;
	}
	protected IEnumerator SyncClick()
	{
		if (isClick)
		{
			yield break;
		}
		else
		{
			isClick = true;
		}

		// The lineup is saved before the server request, so it stays saved even if the request
		// fails.
		lineupBoard_.saveTowerLineup(activityId_,towerInfo_.id);
		if (CMM.current.uiStay != null)
		{
			UIDFCExtend.PRIVORARemoveAllChildren (CMM.current.uiStay.transform);
		}
		CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");
		PRIVORAStartChallengeTowerWrapper st = new PRIVORAStartChallengeTowerWrapper ();
		st.stepId = towerInfo_.id;
		st.activityId = activityId_;
		yield return StartCoroutine (st.sync());
		// On a server error only the guard is released, so the player can click again.
		if (st.hasServerError) {
			isClick = false;
			yield break;
		}
		st.syncToMemory();

		DFCGM.current.setDelivery(st);
		PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.Tower;//记录当前比赛类型
		CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
		// Waits 0.7 seconds after the loading board is shown before building the team data.
		yield return new WaitForSeconds(0.7f);
		PRIVORALineup datalineup= lineupBoard_.getLineupData ();
		PRIVORATeamData teamDataA = new PRIVORATeamData();
		teamDataA.name = DFCGM.current.PRIVORAPlayerClub.name;
		teamDataA.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
		teamDataA.jerseyId = DFCGM.current.PRIVORAPlayerClub.jerseyId;
		teamDataA.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
		teamDataA.points = 10;
		// The starting id array is copied element by element, so later changes to the board's
		// lineup array do not reach team A.
		teamDataA.lineup = datalineup.cloneField<PRIVORALineup> ();
		teamDataA.lineup.cardStartingIds = new int[datalineup.cardStartingIds.Length];
		for (int i = 0; i < datalineup.cardStartingIds.Length; i++)
			teamDataA.lineup.cardStartingIds [i] = datalineup.cardStartingIds [i];
		teamDataA.setTowerSkillBuffs(DFCGM.current.PRIVORAPlayerClub.towerSkillBuffs);
		teamDataA.secretaryClothId = DFCGM.current.PRIVORAPlayerClub.secretaryClothId;
		teamDataA.secretaryFashionClothId = DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId;
		teamDataA.formationBuff = DFCGM.current.PRIVORAPlayerClub.formationBuff;
		teamDataA.chiefCoach = DFCGM.current.PRIVORAPlayerClub.chiefCoach;
		teamDataA.assistantCoach = DFCGM.current.PRIVORAPlayerClub.assistantCoach;
		teamDataA.rentCoach = DFCGM.current.PRIVORAPlayerClub.rentCoach;
		teamDataA.matchAttrs = DFCGM.current.PRIVORAPlayerClub.matchAttrs;
		teamDataA.societyBuffs = DFCGM.current.PRIVORAPlayerClub.societyBuffs;
		DFCGM.current.PRIVORAPlayerClub.teamDataA = teamDataA;

		PRIVORATeamData teamDataB = new PRIVORATeamData();
		teamDataB.id = towerData_.id;
		teamDataB.name = towerData_.name;
		teamDataB.badgeId = towerData_.lineupId;
		teamDataB.jerseyId = towerData_.npcTeamTower.jerseyId;
		// Team B's jersey is set after team A's. If both jerseys have the same color type, team B
		// uses its backup jersey id.
		if (teamDataA.jersey.colorType == teamDataB.jersey.colorType)
		{
			teamDataB.jerseyId = teamDataB.jersey.backupId; 
		}
		teamDataB.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
		teamDataB.points = 10;
		teamDataB.lineup = towerData_.npcTeamTower;
		// Every tower card is assigned to team B before the match scene loads.
		foreach(PRIVORACard card in towerData_.getAllcard())
		{
			card.setTeam(teamDataB);
		}
		DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
		DFCGM.current.PRIVORAPlayerClub.teamDataB = teamDataB;
		DFCGM.current.PRIVORAPlayerClub.LoadingBusy = true;

		DFCGM.current.lastShowBoard = "PRIVORAClimbTowerBoard";
		DFCGM.current.lastShowBoardPath = "Prefabs/UI/Hotspot/Tower/";

		DFCGM.current.PRIVORAPlayerClub.qualifyCoutdown = System.DateTime.Now;
		DFCGM.current.PRIVORAPlayerClub.isCacheLineupBoard = false;

		DFCGM.current.refreshCoreGameSettings();
		CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACoreGame);
		isClick = false;
	}
}
