/*
 * Runs the transitions between phases of a match. gameOver places players for each kick-off after
 * a goal, after half time or at the first whistle. doWhenFirstHalfEnd pauses play and restarts it
 * through StartGame, and doWhenSecondHalfEnd freezes the pitch and opens the full-time board.
 * startMatchEnd picks the settlement coroutine for each match type. Shared state includes
 * matchState, the two teams' scores and statistics, and the pvp flags on
 * DFCGM.current.PRIVORAPlayerClub. Shot timing is handled by showShootCamera and the ball effect
 * by FXSDController.
 */
using IFix.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

public partial class PRIVORACoreGameManager : MonoBehaviour, IDFCFixedUpdateDispatcher
{
	/// <summary>
	/// Prepares a kick-off, returning at once if the match is in Timeout. It sets KickOff, halts
	/// the physics and waits for it to stop. It then places the players through one of three paths
	/// and leaves the state at KickStart, or at Normal for a pvp client. kickOffTeam is used only
	/// on the 0-0 path.
	/// </summary>
	private IEnumerator gameOver(PRIVORATeam kickOffTeam)
	{
		if (matchState == PRIVORAMatchState.Timeout)
		{
			yield break;
		}
		// Both pvp roles share this setup, and it runs only for them.
		if (DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient" || DFCGM.current.PRIVORAPlayerClub.pvpState == "runasserver")
		{
			if (DFCGM.current.PRIVORAPlayerClub.pvp_waitstate == "" && !DFCGM.current.PRIVORAPlayerClub.pvp_gamestart)
			{
				// Yields once before the first pvp kick-off, while nothing is waited on and the
				// game has not started yet.
				yield return new WaitForSeconds(0f);
			}
			// Clearing the wait state and marking the game started means later kick-offs skip the
			// yield above.
			DFCGM.current.PRIVORAPlayerClub.pvp_waitstate = "";
			DFCGM.current.PRIVORAPlayerClub.pvp_gamestart = true;
			initpvpballerpos();
		}
		matchState = PRIVORAMatchState.KickOff;
		mainCameraBeforeFarToNear = true;
		PRIVORACoreGameManager.current.stopKinetic();
		// Polls once per fixed step until the kinetic update has stopped, logging an error on each
		// step it is still running.
		while (PRIVORACoreGameManager.current.isKineticUpdate())
		{
			Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
			yield return new WaitForFixedUpdate();
		}
		// Checked before the score, so a second half that starts at 0-0 still shows the half-time
		// splash.
		if (hasEnterHalfTime)
		{
			yield return StartCoroutine(displaySplash(delegate
			{
				handleSecondHalfComingSplash();
			}));
		}
		else if (teamA.score == 0 && teamB.score == 0)
		{
			// With no half time and no goals this is the opening kick-off, so players are placed
			// at once with no splash.
			resetBallersAndBall(kickOffTeam);
		}
		else
		{
			yield return StartCoroutine(displaySplash(delegate
			{
				handleScoreAfterSplash();
			}));
		}
		mainCameraBeforeFarToNear = false;
		mainCameraFarToNear = true;
		mainCameraFarToNear = false;
		matchState = PRIVORAMatchState.KickStart;
		// A pvp client skips KickStart and resumes normal play directly.
		if (DFCGM.current.PRIVORAPlayerClub.pvpState == "runasclient")
		{
			matchState = PRIVORAMatchState.Normal;
		}
	}

	/// <summary>
	/// Runs under the splash before the second-half kick-off: a lineup change queued during the
	/// match is applied, then the ballers and ball are placed for team B, which kicks off the second
	/// half (as in StartGame).
	/// </summary>
	private void handleSecondHalfComingSplash()
	{
		if (DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller)
		{
			DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller = false;
			changeTeamBaller();
			ShowChangeTeamBallerBoard();
		}
		resetBallersAndBall(teamB);
	}

	/// <summary>
	/// Runs under the splash before the kick-off after a goal: a queued lineup change is applied,
	/// then the team that conceded is placed for the kick-off (as in kickOffAfterGoal).
	/// </summary>
	private void handleScoreAfterSplash()
	{
		if (DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller)
		{
			DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller = false;
			changeTeamBaller();
			ShowChangeTeamBallerBoard();
		}
		// If teamA scored last, teamB kicks off. Any other value, including none, gives the
		// kick-off to teamA.
		resetBallersAndBall(lastGoalTeam == teamA ? teamB : teamA);
	}

	/// <summary>
	/// Records the first half's real time, sets the game clock to 2700 (half of the 5400 set at
	/// full time) and stops every baller. It then gives each baller the half-time AI, stops music
	/// and commentary, and shows the half-time board. After 2 seconds it updates team field data
	/// and starts the second half.
	/// </summary>
	private IEnumerator doWhenFirstHalfEnd()
	{
		firstHalfMatchElapsedTime = CoreGameFirstHalfMatchRealTime;
		matchElapsedTimeByGame = 2700f;
		for (int i = 0; i < teamA.ballers.Length; i++)
		{
			teamA.ballers[i].StopRigibodyMove();
			teamA.ballers[i].tryInvokingReceiveAI<PRIVORAHalfTimeUnionReceiveAI>(null);
		}
		for (int j = 0; j < teamB.ballers.Length; j++)
		{
			teamB.ballers[j].StopRigibodyMove();
			teamB.ballers[j].tryInvokingReceiveAI<PRIVORAHalfTimeUnionReceiveAI>(null);
		}
		CMM.current.backgroudMusic.Stop();
		CMM.current.playSoundEffect("Audio/firstHalfEnd");
		CMM.current.StopCommentary();
		CMM.current.ui.show<PRIVORAFirstHalfEnd>("Prefabs/UI/CoreGame/");
		yield return new WaitForSeconds(2f);
		modifyTeamFieldDatas(PRIVORAMatchTimeState.SecondHalf);
		PRIVORACoreGameManager.current.StartGame(PRIVORAMatchTimeState.SecondHalf);
	}

	/// <summary>
	/// Freezes the match at full time with the game clock at 5400. It clears game objects, hides UI
	/// children and either runs a celebration camera or switches to camera 0. A frame later it puts
	/// all 22 ballers on timeout AI and loads the full-time board with the score margin.
	/// </summary>
	private IEnumerator doWhenSecondHalfEnd()
	{
		repeateCheckIfAutoPlay();
		matchElapsedTimeByGame = 5400f;
		PRIVORACoreGameManager.current.clearGameObject();
		// Stops at childCount - 1, so the final child of the UI root keeps its active state.
		for (int i = 0; i < CMM.current.ui.rootRectTrans.childCount - 1; i++)
		{
			if (CMM.current.ui.rootRectTrans.GetChild(i) != null)
			{
				CMM.current.ui.rootRectTrans.GetChild(i).gameObject.SetActive(false);
			}
		}
		switchCameras.openCameraNow();
		bool finsh = false;
		// The celebration runs only when teamA has won and a celebrating baller is recorded. finsh
		// records that the camera was handled here.
		if (teamA.score > teamB.score && null != PRIVORACoreGameManager.current.lastCelebrateBaller)
		{
			Transform celebrate = PRIVORACoreGameManager.current.lastCelebrateBaller.transform.Find("CelebratePar/Celebrate");
			if (null != celebrate)
			{
				PRIVORACelebrateCameraController celebrateCamera = celebrate.GetComponent<PRIVORACelebrateCameraController>();
				celebrateCamera.GetComponent<Animator>().enabled = false;
				// The integer overload excludes the upper bound, so aniIndex is 1 to 15. Index
				// aniIndex - 1 then reads entries 0 to 14; for example, aniIndex 7 uses datas[6].
				int aniIndex = UnityEngine.Random.Range(1, 16);
				celebrate.parent.transform.localPosition = new Vector3(0f, 0.914f, 0f);
				celebrate.parent.transform.localRotation = Quaternion.identity;
				celebrateCamera.setLayerIndex(aniIndex);
				celebrateCamera.setMove();
				PRIVORAActionCamInitialize[] datas = PRIVORAEntityFactory.createBySource<PRIVORAActionCamInitialize>();
				Vector3 pos = new Vector3(datas[aniIndex - 1].positionX, datas[aniIndex - 1].positionY, datas[aniIndex - 1].positionZ);
				Vector3 rotation = new Vector3(datas[aniIndex - 1].rotationX, datas[aniIndex - 1].rotationY, datas[aniIndex - 1].rotationZ);
				celebrateCamera.transform.localPosition = pos;
				celebrateCamera.transform.localRotation = Quaternion.Euler(rotation);
				celebrate.gameObject.SetActive(true);
				finsh = true;
			}
		}
		if (!finsh)
		{
			switchCameras.Switch(0);
		}
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < teamA.ballers.Length; i++)
		{
			teamA.ballers[i].StopRigibodyMove();
			teamA.ballers[i].tryInvokingReceiveAI<PRIVORAHalfTimeUnionReceiveAI>(null);
		}
		for (int j = 0; j < teamB.ballers.Length; j++)
		{
			teamB.ballers[j].StopRigibodyMove();
			teamB.ballers[j].tryInvokingReceiveAI<PRIVORAHalfTimeUnionReceiveAI>(null);
		}
		yield return new WaitForEndOfFrame();
		// Reads indices 0 to 10 of both teams, so each team must hold at least 11 ballers.
		for (int i = 0; i < 11; i++)
		{
			PRIVORABaller baller = current.teamA.ballers[i];
			baller.gameObject.AddComponent<PRIVORABallerTimeoutAI>();
			baller.GetComponent<PRIVORABallerTimeoutAI>().SetTeamABallerTimeOut();
			baller = current.teamB.ballers[i];
			baller.gameObject.AddComponent<PRIVORABallerTimeoutAI>();
			baller.GetComponent<PRIVORABallerTimeoutAI>().SetTeamBBallerTimeOut();
		}
		current.refereeBaller.isHeadIKEnabled = false;
		secondHalfEnd = CMM.current.ui.show<PRIVORASecondHalfEnd>("Prefabs/UI/CoreGame/");
		// The margin is taken from the local side. A pvp client with teamA 1 and teamB 3 gets 2,
		// while any other role would get -2.
		if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient")
		{
			secondHalfEnd.loadData(teamA.score - teamB.score, currentMatchType);
		}
		else
		{
			secondHalfEnd.loadData(teamB.score - teamA.score, currentMatchType);
		}
		CMM.current.StopCommentary();
	}

	// Full time, once the second-half board closes: the match type's own end (its settlement request,
	// where it has one, then PRIVORACommonResultBoard, which returns to PRIVORACommunity).
	public void startMatchEnd(PRIVORAMatchType matchType)
	{
		switch (matchType)
		{
			case PRIVORAMatchType.Qualifying:
			case PRIVORAMatchType.Society:
			case PRIVORAMatchType.Cup:
			case PRIVORAMatchType.FriendlyMatch:
			case PRIVORAMatchType.DoubleRow:
			case PRIVORAMatchType.CupDoubleRow:
			case PRIVORAMatchType.City:
			case PRIVORAMatchType.OneOnOne:
				// These eight types share one settlement request built from scores, statistics and
				// the opponent id.
				StartCoroutine(doWhenMatchEnd());
				break;
			case PRIVORAMatchType.Practice:
				StartCoroutine(doWhenPracticeMatchEnd());
				break;
			case PRIVORAMatchType.Tower:
				StartCoroutine(doWhenTowerMatchEnd());
				break;
			case PRIVORAMatchType.Novice:
				StartCoroutine(doWhenTrackerMatchEnd());
				break;
			case PRIVORAMatchType.FetterGuide:
				StartCoroutine(doWhenGuideMatchEnd());
				break;
			default:
				StartCoroutine(doWhenOtherMatchEnd());
				break;
		}
	}

	/// <summary>
	/// Sends the lineup's attack and defend tactic ids for the current match type, and copies the
	/// reply into memory only when the server reports no error.
	/// </summary>
	private IEnumerator doWhenArenaOwnerTurnMatchEnd()
	{
		PRIVORASetLineupNewTacticsAttackIdWrapper wrapper = new PRIVORASetLineupNewTacticsAttackIdWrapper();
		wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		wrapper.attackId = DFCGM.current.PRIVORAPlayerClub.lineup.newTacticsAttackId;
		wrapper.defendId = DFCGM.current.PRIVORAPlayerClub.lineup.newTacticsDefendId;
		yield return StartCoroutine(wrapper.sync());
		if (!wrapper.hasServerError)
		{
			wrapper.syncToMemory();
		}
	}

	/// <summary>
	/// On a server error, no result is shown: a loading board appears and after 0.7 seconds the
	/// scene returns to PRIVORACommunity. On success, the reply is copied into memory and the board
	/// is filled from the wrapper's own goals, statistics and border id, plus its special display.
	/// </summary>
	private IEnumerator doWhenMatchEnd()
	{
		PRIVORASettlementMatchWrapper wrapper = new PRIVORASettlementMatchWrapper();
		wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		wrapper.round = DFCGM.current.PRIVORAPlayerClub.round;
		wrapper.ourGoal = teamA.score;
		wrapper.npcGoal = teamB.score;
		wrapper.our = teamA.teamStatisticData;
		wrapper.their = teamB.teamStatisticData;
		wrapper.opponentClubId = DFCGM.current.PRIVORAPlayerClub.teamDataB.id;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
			yield return new WaitForSeconds(0.7f);
			CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
		}
		else
		{
			wrapper.syncToMemory();
			yield return new WaitForSeconds(0.4f);
			PRIVORACommonResultBoard resultBoard = CMM.current.ui.show<PRIVORACommonResultBoard>("Prefabs/UI/CoreGame/");
			resultBoard.loadData(DFCGM.current.PRIVORAPlayerClub.teamDataB, wrapper.ourGoal, wrapper.npcGoal, wrapper.our, wrapper.their, wrapper.myBorderId);
			resultBoard.ShowSpecial(wrapper);
		}
	}

	/// <summary>
	/// Reports the score with the level and id of the practice it started with. The reply is copied
	/// into memory in both cases, but the result board appears only on success.
	/// </summary>
	private IEnumerator doWhenPracticeMatchEnd()
	{
		PRIVORAStartChallengePracticeWrapper startWrapper = DFCGM.current.getDelivery<PRIVORAStartChallengePracticeWrapper>();
		PRIVORAPracticeOverMatchWrapper wrapper = new PRIVORAPracticeOverMatchWrapper();
		wrapper.ourGoal = teamA.score;
		wrapper.npcGoal = teamB.score;
		wrapper.practiceLevel = startWrapper.practiceLevel;
		wrapper.practiceId = startWrapper.practiceId;
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			wrapper.syncToMemory();
		}
		else
		{
			wrapper.syncToMemory();
			yield return new WaitForSeconds(0.4f);
			CMM.current.ui.show<PRIVORACommonResultBoard>("Prefabs/UI/CoreGame/").loadData(DFCGM.current.PRIVORAPlayerClub.teamDataB, current.teamA.score, current.teamB.score, current.teamA.teamStatisticData, current.teamB.teamStatisticData, wrapper.myBorderId);
		}
	}

	private IEnumerator doWhenTowerMatchEnd()
	{
		PRIVORAStartChallengeTowerWrapper startWrapper = DFCGM.current.getDelivery<PRIVORAStartChallengeTowerWrapper>();
		PRIVORATowerOverMatchWrapper wrapper = new PRIVORATowerOverMatchWrapper();
		// Goal difference from teamA's side; a 3-1 win sends 2.
		wrapper.ball = current.teamA.score - current.teamB.score;
		wrapper.stepId = startWrapper.stepId;
		wrapper.clubInfoStr = DFCGM.current.PRIVORAPlayerClub.GetArenaClubToString();
		wrapper.cardIdArray = DFCGM.current.PRIVORAPlayerClub.allChangeCardIds.ToArray();
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			wrapper.syncToMemory();
		}
		else
		{
			wrapper.syncToMemory();
			yield return new WaitForSeconds(0.4f);
			DFCGM.current.PRIVORAPlayerClub.setLastStepId(wrapper.stepId);
			// Records the returned step as the last one before showing the board, which gets -99
			// where settled matches pass the server's border id.
			CMM.current.ui.show<PRIVORACommonResultBoard>("Prefabs/UI/CoreGame/").loadData(DFCGM.current.PRIVORAPlayerClub.teamDataB, current.teamA.score, current.teamB.score, current.teamA.teamStatisticData, current.teamB.teamStatisticData, -99);
		}
	}

	/// <summary>
	/// Sends no request; it shows the board with guide data and finishes on the next frame.
	/// </summary>
	private IEnumerator doWhenTrackerMatchEnd()
	{
		PRIVORACommonResultBoard showBoard = CMM.current.ui.show<PRIVORACommonResultBoard>("Prefabs/UI/CoreGame/");
		showBoard.loadData(DFCGM.current.PRIVORAPlayerClub.teamDataB, current.teamA.score, current.teamB.score, current.teamA.teamStatisticData, current.teamB.teamStatisticData, -99);
		showBoard.loadGuideData();
		yield return null;
	}

	/// <summary>
	/// Reports a fixed list of guide ids, and shows the result board only if the request succeeds.
	/// </summary>
	private IEnumerator doWhenGuideMatchEnd()
	{
		PRIVORAGuideNotForceWrapper wrapper = new PRIVORAGuideNotForceWrapper();
		wrapper.guideIds = "10400,10401,10402,10403,10404,10405,10406,10407,10408,10409,10410,10411,10412,10413,10414,10415,10416,10417,10418,10419";
		yield return StartCoroutine(wrapper.sync());
		if (!wrapper.hasServerError)
		{
			wrapper.syncToMemory();
			CMM.current.ui.show<PRIVORACommonResultBoard>("Prefabs/UI/CoreGame/").loadData(DFCGM.current.PRIVORAPlayerClub.teamDataB, current.teamA.score, current.teamB.score, current.teamA.teamStatisticData, current.teamB.teamStatisticData, -99);
		}
	}

	private IEnumerator doWhenOtherMatchEnd()
	{
		CMM.current.ui.show<PRIVORACommonResultBoard>("Prefabs/UI/CoreGame/").loadData(DFCGM.current.PRIVORAPlayerClub.teamDataB, current.teamA.score, current.teamB.score, current.teamA.teamStatisticData, current.teamB.teamStatisticData, -99);
		yield return null;
	}

	/// <summary>
	/// Waits the given seconds, then turns on the named ball effect and stores its duration on the
	/// football.
	/// </summary>
	public IEnumerator FXSDController(float time, string ballSkillName, float duration)
	{
		yield return new WaitForSeconds(time);
		PRIVORACoreGameManager.current.showOrHideBallFx(true, ballSkillName);
		PRIVORACoreGameManager.current.football.isFx = true;
		PRIVORACoreGameManager.current.football.fxDuration = duration;
	}

	/// <summary>
	/// Holds the slowed shot view, then restores the time scale and stores the data
	/// closeShootCamera uses: horizontal ball-to-camera distance and the direction from the shot
	/// point to the ball.
	/// </summary>
	private IEnumerator showShootCamera()
	{
		float dt;
		if (playAnimKeyTime)
		{
			dt = AnimKeyTime;
		}
		else
		{
			// A shot 20 units or more from the goal keeps this random delay. For example, 0.6 at
			// scale 0.5 becomes 1.2 and then 2.1.
			dt = Random.Range(0.5f, 0.8f);
			if (Vector3.Distance(shootPoint, PRIVORACoreGameManager.current.lastHoldingBaller.theOtherTeam.goalmouthCenterPoint) < 20f)
			{
				dt = AnimKeyTime;
				if (currentTimeScale != 0f)
				{
					// A copy is divided, so the stored key time stays as the skill set it. With
					// AnimKeyTime 0.6 and a scale of 0.5, dt becomes 1.2 and then 2.4.
					dt /= currentTimeScale;
				}
				dt *= 2f;
			}
			else
			{
				if (currentTimeScale != 0f)
				{
					dt /= currentTimeScale;
				}
				dt *= 1.75f;
			}
		}
		// The key time is used once and then cleared, so the next shot goes back to the distance
		// rule.
		if (PRIVORACoreGameManager.current.playAnimKeyTime)
		{
			PRIVORACoreGameManager.current.playAnimKeyTime = false;
		}
		// Only slowType 1 uses dt. Any other type waits until the ball's z passes 52 either way,
		// play leaves Normal, or 3 seconds of CMM time pass.
		if (slowType == 1)
		{
			yield return new WaitForSeconds(dt);
		}
		else
		{
			float t = 0f;
			float maxStateTime = 3f;
			while (Mathf.Abs(football.transform.position.z) <= 52f && matchState == PRIVORAMatchState.Normal && t <= maxStateTime)
			{
				yield return new WaitForEndOfFrame();
				t += CMM.current.deltaTime;
			}
		}
		PRIVORACoreGameManager.current.StopScaleTime();
		Vector3 ballPoint = football.transform.position;
		Vector3 cameraPoint = switchCameras.current.transform.position;
		// Zeroing both heights makes diff a distance along the ground only.
		ballPoint.y = 0f;
		cameraPoint.y = 0f;
		diff = Vector3.Distance(ballPoint, cameraPoint);
		followDirection = (ballPoint - shootPoint).normalized;
		needShowShootCamera = true;
		closeShootCamera();
	}
}
