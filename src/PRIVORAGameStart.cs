/*
 * Prepares and starts a match once the core game manager reports its data ready. Start is a
 * coroutine that waits frame by frame until PRIVORACoreGameManager.current exists and isDataReady
 * is true, then in a single pass loads a table, creates four flying-text boards already stopped,
 * resets the club's substitution state and match logs, schedules opening commentary and a guide
 * flag, starts the first half and handles stay UI boards. PRIVORATestGame builds two NPC guide
 * teams, binds their cards and loads the core game scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PRIVORAGameStart : MonoBehaviour
{
	public GameObject godeye;
	private bool showLoading100;

	// Use this for initialization
	IEnumerator Start()
	{
		// The loop only waits; once data is ready the body runs once and ends with yield break.
		while (true)
		{
			if (PRIVORACoreGameManager.current == null || !PRIVORACoreGameManager.current.isDataReady)
			{
				yield return new WaitForEndOfFrame();
				continue;
			}
			PRIVORATableReader.LoadMatrix("PRIVORAData/PRIVORATables/PRIVORAPositioncut");
			PRIVORAEntityFactory.createBySource<PRIVORALoadingMemo>();
			// Each flying-text board is shown, stored on the manager and stopped straight away, so
			// all four exist without displaying anything.
			PRIVORAActiveFlyingText_TeamA activeFlyingTextTeamA = CMM.current.ui.show<PRIVORAActiveFlyingText_TeamA>("Prefabs/UI/CoreGame/");
			PRIVORACoreGameManager.current.activeFlyingTextTeamA = activeFlyingTextTeamA;
			activeFlyingTextTeamA.stopDisplay();
			PRIVORAActiveFlyingText_TeamB activeFlyingTextTeamB = CMM.current.ui.show<PRIVORAActiveFlyingText_TeamB>("Prefabs/UI/CoreGame/");
			PRIVORACoreGameManager.current.activeFlyingTextTeamB = activeFlyingTextTeamB;
			activeFlyingTextTeamB.stopDisplay();
			PRIVORACoreGameManager.current.activeFlyingTextBookTeamA = CMM.current.ui.show<PRIVORAActiveFlyingText_Book_TeamA>("Prefabs/UI/CoreGame/");
			PRIVORACoreGameManager.current.activeFlyingTextBookTeamA.stopDisplay();
			PRIVORACoreGameManager.current.activeFlyingTextBookTeamB = CMM.current.ui.show<PRIVORAActiveFlyingText_Book_TeamB>("Prefabs/UI/CoreGame/");
			PRIVORACoreGameManager.current.activeFlyingTextBookTeamB.stopDisplay();
			PRIVORACoreGameManager.current.realGameStart = false;
			CMM.current.ui.stopUGUI3DZAxle();
			DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard = false;
			// Substitution flags and card id lists from an earlier match are cleared so this match
			// starts with no changes recorded.
			DFCGM.current.PRIVORAPlayerClub.isChangeBaller = false;
			DFCGM.current.PRIVORAPlayerClub.allChangeCardIds.Clear();
			DFCGM.current.PRIVORAPlayerClub.originalCardIds.Clear();
			DFCGM.current.PRIVORAPlayerClub.nowCardIds.Clear();
			DFCGM.current.PRIVORAPlayerClub.replacedCardIds.Clear();
			PRIVORACoreGameManager.current.playMode = PRIVORAPlayMode.PRIVORAAutoPlay;
			PRIVORACoreGameManager.current.forceSpeedup = false;
			DFCGM.current.clearAllMatchDataLogs();
			CMM.current.loadingProgress = 100;
			showLoading100 = true;
			PRIVORACoreGameManager.current.resetTimeScale();
			// Waits 0.1 s, plays opening commentary, waits 2 s more, then sets the guide flag;
			// StartGame below runs at once, not after these delays.
			transform.runAction(new CCSequence(new CCDelayTime(0.1f), new CCCallFunc(() =>
			{
				playGameStartCommentary();
			}), new CCDelayTime(2), new CCCallFunc(() =>
			{
				PRIVORAMatchType matchType = PRIVORACoreGameManager.currentMatchType;
				// The flag is set only when guide 700 is passed and neither 904 nor 10000 is.
				if (DFCGM.current.PRIVORAPlayerClub.passGuide(700) && !DFCGM.current.PRIVORAPlayerClub.passGuide(904) && !DFCGM.current.PRIVORAPlayerClub.passGuide(10000))
				{
					PRIVORACoreGameManager.current.yongCupGuideState = true;
				}
			})));
			PRIVORACoreGameManager.current.StartGame(PRIVORAMatchTimeState.FirstHalf);
			if (showLoading100) {
				showLoading100 = false;
			}
            if (CMM.current.uiStay != null)
			{
                PRIVORAChampionsBoard[] championsBoards = CMM.current.uiStay.GetComponentsInChildren<PRIVORAChampionsBoard>();
				if (championsBoards != null)
				{
					for (int i = 0; i < championsBoards.Length; i++)
					{
						championsBoards[i].transform.PRIVORAClose();
					}
				}
			}
			// The notice board opens only if none is present yet, notices are enabled and both
			// waiting flags are true.
			if (CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchStartNoticeBoard>() == null && DFCGM.current.PRIVORAPlayerClub.showNoticeBoard)
			{
				if(DFCGM.current.PRIVORAPlayerClub.haveWaitMatch && DFCGM.current.PRIVORAPlayerClub.haveWaitTime)
				{
					CMM.current.ui.show<PRIVORAMatchStartNoticeBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
				}
			}
			yield break;
		}
	}

	/// <summary>
	/// Always plays one opening line, then draws kd from 0 to 70; each band of ten picks one
	/// follow-up, e.g. kd 25 picks the third, and kd 70 plays none.
	/// </summary>
	void playGameStartCommentary()
	{
		CMM.current.playCommentary("1_start_1_2", 1);
		int kd = UnityEngine.Random.Range(0, 71);
		if (kd < 10)
		{
			CMM.current.playCommentary("2_start_1_1", 1);
		}
		else if (kd < 20)
		{
			CMM.current.playCommentary("2_start_2_2", 1);
		}
		else if (kd < 30)
		{
			CMM.current.playCommentary("2_start_3_1", 1);
		}
		else if (kd < 40)
		{
			CMM.current.playCommentary("3_start_1_1", 1);
		}
		else if (kd < 50)
		{
			CMM.current.playCommentary("3_start_2_2", 1);
		}
		else if (kd < 60)
		{
			CMM.current.playCommentary("3_start_3_1", 1);
		}
		else if (kd < 70)
		{
			CMM.current.playCommentary("4_start_1_2", 1);
		}
	}
}


#region 测试相关
// 简化测试部分
public class PRIVORATestGame : PRIVORAButtonClickBehaviour
{
    /// <summary>
    /// Builds team A from lineup 4001 and team B from 4002, sets the match type to Guide and loads
    /// the core game scene.
    /// </summary>
    protected override IEnumerator SyncClick()
    {
        DFCNPCTeamGuide npcTeam = PRIVORAEntityFactory.create<DFCNPCTeamGuide>(4001);//新手进本队伍ID
        PRIVORATeamData teamA = new PRIVORATeamData();
        teamA.name = "南美明星";
        teamA.badgeId = 159;
        teamA.jerseyId = npcTeam.jerseyId;
        teamA.borderId = 1;
        teamA.points = 100;
        teamA.lineup = npcTeam;
        // Total ability is read only after the lineup is assigned.
        teamA.totalAbility = teamA.lineup.getTotalAbillity();
        DFCGM.current.PRIVORAPlayerClub.teamDataA = teamA;
        PRIVORACardBase[] guideCards =  npcTeam.getAllCard();
        for (int i = 0, max = guideCards.Length; i < max; i++)
        {
            guideCards[i].setTeam(teamA);
        }
        PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.Guide;


        DFCNPCTeamGuide npcTeamB = PRIVORAEntityFactory.create<DFCNPCTeamGuide>(4002);
        PRIVORATeamData teamB = new PRIVORATeamData();
        teamB.name = "欧洲明星";
        teamB.badgeId = 160;
        teamB.jerseyId = npcTeamB.jerseyId;
        // When both jerseys share a colour type, team B moves to its jersey's backup id, so team
        // A's kit is never changed.
        if (teamA.jersey.colorType == teamB.jersey.colorType)
        {
            teamB.jerseyId = teamB.jersey.backupId;
        }
        teamB.borderId = 1;
        teamB.points = 100;
        teamB.lineup = npcTeamB;
        teamB.totalAbility = teamB.lineup.getTotalAbillity();
        DFCGM.current.PRIVORAPlayerClub.teamDataB = teamB;
        PRIVORACardBase[] guideCardsB = npcTeamB.getAllCard();
        for (int i = 0, max = guideCardsB.Length; i < max; i++)
        {
            guideCardsB[i].setTeam(teamB);
        }

        CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACoreGame);
        yield return new WaitForEndOfFrame();
    }
}
#endregion
