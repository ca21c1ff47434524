/*
 * Runs when the exit scene starts. It restores the game's time scale and submits a result for the
 * match type that just ended. Each result coroutine sends a fixed score of 0 to 3 with an empty
 * "{}" detail, using ids stored on the player club. A server error sends the player straight back
 * to the Community scene. Pressing the exit button shows a loading board and loads the Community
 * scene after 0.7 seconds. Match types not listed in load submit nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class QualifyingExit : CCMaskBehaviour
{
	[SerializeField]
	protected Button button;

	private void Start()
	{
		CoreGameManager.current.setTimeScale(GM.current.TIME_SCALE);
		button.onClick.AddListener(click);
		load();
	}

	private void click()
	{
		StartCoroutine(Onclick());
	}

	private void load()
	{
		// The match type is read from CoreGameManager, so it must still hold the type of the match
		// being exited.
		switch (CoreGameManager.currentMatchType)
		{
		case MatchType.Qualifying:
			startQualifyingAwardResultPanel();
			break;
		case MatchType.CupRacePreliminary:
			startCupMacthAwardResultPanel();
			break;
		case MatchType.CupRaceRound:
			startCupMacthGropAwardResultPanel();
			break;
		case MatchType.PKMatch:
			startPKMatchResultPane();
			break;
		case MatchType.GuildCupRacePreliminary:
			startPopListCupMatchGuildResultPanel();
			break;
		case MatchType.GuildCupRaceRound:
			startCupMacthGuildGropAwardResultPane();
			break;
		}
	}

	private IEnumerator Onclick()
	{
		CMM.current.ui.show<LoadingBoard>();
		// The 0.7-second wait gives the loading board time to appear before the scene change.
		yield return new WaitForSeconds(0.7f);
		CMM.current.LoadSceneLevel(CMSceneLevel.Community);
	}

	private void startQualifyingAwardResultPanel()
	{
		StartCoroutine(QualifyingResultPanel());
	}

	private IEnumerator QualifyingResultPanel()
	{
		GetLaunchQualifyChallengeResult request = new GetLaunchQualifyChallengeResult();
		request.ourGoal = 0;
		request.enemyGoal = 3;
		// The insertId and revengeId written while launching the challenge tie this result to that
		// challenge record.
		request.insertId = GM.current.playerClub.insertId;
		request.homeDetailedResult = "{}";
		request.revengeId = GM.current.playerClub.revengeId;
		yield return StartCoroutine(request.sync());
		// On a server error this branch leaves before syncToMemory and returns to Community. On
		// success it only syncs and stays in the scene until the button is pressed.
		if (request.hasServerError)
		{
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
			yield break;
		}
		request.syncToMemory();
	}

	private void startCupMacthAwardResultPanel()
	{
		StartCoroutine(CupMacthResultPanel());
	}

	private IEnumerator CupMacthResultPanel()
	{
		LaunchPreCupMatchChallengeResult request = new LaunchPreCupMatchChallengeResult();
		request.matchId = GM.current.playerClub.matchId;
		request.ourGoal = 0;
		request.enemyGoal = 3;
		request.resultDetail = "{}";
		// Cup matches identify the record with matchId plus cupMatchinsertId, not the qualifying
		// insertId.
		request.insertId = GM.current.playerClub.cupMatchinsertId;
		yield return StartCoroutine(request.sync());
		if (request.hasServerError)
		{
			request.syncToMemory();
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
		}
		else
			request.syncToMemory();
	}

	private void startCupMacthGropAwardResultPanel()
	{
		StartCoroutine(CupMacthResuGropltPanel());
	}

	private IEnumerator CupMacthResuGropltPanel()
	{
		LaunchCupMatchChallengeResult request = new LaunchCupMatchChallengeResult();
		request.matchId = GM.current.playerClub.matchId;
		// Group rounds send discard = 1 and no score fields, unlike the preliminary request.
		request.discard = 1;
		request.insertId = GM.current.playerClub.cupMatchinsertId;
		yield return StartCoroutine(request.sync());
		if (request.hasServerError)
		{
			request.syncToMemory();
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
		}
		else
			request.syncToMemory();
	}

	private void startPopListCupMatchGuildResultPanel()
	{
		StartCoroutine(CupMacthGuildResultPanel());
	}

	private IEnumerator CupMacthGuildResultPanel()
	{
		LaunchSocietyPreCupMatchChallengeResult request = new LaunchSocietyPreCupMatchChallengeResult();
		request.matchId = GM.current.playerClub.matchId;
		request.ourGoal = 0;
		request.enemyGoal = 3;
		request.resultDetail = "{}";
		request.insertId = GM.current.playerClub.cupMatchinsertId;
		yield return StartCoroutine(request.sync());
		if (request.hasServerError)
		{
			request.syncToMemory();
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
		}
		else
			request.syncToMemory();
	}

	private void startCupMacthGuildGropAwardResultPane()
	{
		StartCoroutine(CupMacthGuildResuGropltPanel());
	}

	private IEnumerator CupMacthGuildResuGropltPanel()
	{
		FinishSocietyCupMatchWrapper request = new FinishSocietyCupMatchWrapper();
		request.matchId = GM.current.playerClub.matchId;
		request.ourGoal = 0;
		request.enemyGoal = 3;
		// This request names its detail field ResultLog; it carries the same "{}" as the other
		// detail fields.
		request.ResultLog = "{}";
		request.insertId = GM.current.playerClub.cupMatchinsertId;
		yield return StartCoroutine(request.sync());
		if (request.hasServerError)
		{
			request.syncToMemory();
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
		}
		else
		{
			request.syncToMemory();
		}
	}

	private void startPKMatchResultPane()
	{
		StartCoroutine(PKMatchResultPanel());
	}

	private IEnumerator PKMatchResultPanel()
	{
		LaunchPKMatchChallengeResult request = new LaunchPKMatchChallengeResult();
		request.goal0 = 0;
		request.goal1 = 3;
		request.detailResult = "{}";
		request.discard = 1;
		// The PK result is keyed by the stored schedule id and sends discard = 1 along with the
		// score.
		request.scheduleId = GM.current.playerClub.pKMatchScheduleId;
		yield return StartCoroutine(request.sync());
		if (request.hasServerError)
		{
			request.syncToMemory();
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
		}
		else
		{
			request.syncToMemory();
			// Only the PK path leaves by itself on success. It clears the pending delivery, then
			// repeats the exit button's loading-board wait and scene change.
			GM.current.clearDelivery();
			CMM.current.ui.show<LoadingBoard>();
			yield return new WaitForSeconds(0.7f);
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
		}
	}
}
