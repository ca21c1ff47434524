/*
 * Handles the confirm button of a board that ends the current match: for most match types it
 * reports the exit to the server, then shows a loading board and loads the community scene. The
 * isExe flag blocks repeated taps while a request coroutine runs, and the server-reporting
 * coroutines clear it on both their success and error paths. Practice and tower coroutines read
 * the challenge delivery stored on DFCGM and clear it after the scene change on success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PRIVORAExitGameWarningBoard : PRIVORAMaskBehaviour {

	[SerializeField]
	protected Button confirmButton_;

    public Text title_;

    private bool isExe;

    IEnumerator Start()
	{
		// Without a player club the listener is never attached, so the button does nothing on this
		// board.
		if (DFCGM.current.PRIVORAPlayerClub == null) {
			yield break;
		}

        isExe = false;

        confirmButton_.onClick.AddListener(confirmButtonClick);

    }

    private int tapCount = 1;

    void confirmButtonClick(){

        tapCount++;

        // While a request is in flight further taps are ignored, but once the running count passes
        // 20 a localized busy message appears and the guard is cleared, so the next tap starts
        // another request; for example the first tap makes the count 2 and runs, and the
        // nineteenth ignored tap after it reaches 21.
        if (isExe)
        {
            if (tapCount > 20)
            {

                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("操作频繁，请稍后再试！"), 1.5f);

                isExe = false;

            }

            return;
        }

        isExe = true;

        switch (PRIVORACoreGameManager.currentMatchType)
		{
			case PRIVORAMatchType.Qualifying:
		    case PRIVORAMatchType.Society:
		    case PRIVORAMatchType.Cup:
		    case PRIVORAMatchType.FriendlyMatch:
            case PRIVORAMatchType.DoubleRow:
            case PRIVORAMatchType.CupDoubleRow:
            case PRIVORAMatchType.City:
            case PRIVORAMatchType.OneOnOne:
                startQualifyingAwardResultPanel();
			    break;
			case PRIVORAMatchType.Practice :
				startPracticeResultPanel();
				break;
			case PRIVORAMatchType.Tower :
				startTowerResultPanel();
				break;
			case PRIVORAMatchType.Costom :
				startCustomResultPanel();
				break;
			case PRIVORAMatchType.FetterGuide:
				startCustomResultPanel();
				break;
		}	
		// WaitForSeconds in the coroutines counts scaled time, so their 0.7 s pauses only elapse
		// with a nonzero scale; this line runs before any of those waits is reached.
		Time.timeScale = 1f;
		DFCGM.current.PRIVORAPlayerClub.startGameTime = false;

		// For the qualifying-family types this is a second call, since
		// startQualifyingAwardResultPanel already made one.
		if (PRIVORACoreGameManager.currentMatchType != PRIVORAMatchType.Practice) {
			PRIVORACoreGameManager.current.SetLineupNewTacticsAttack ();
		}
    }

	void startQualifyingAwardResultPanel()
	{
		PRIVORACoreGameManager.current.SetLineupNewTacticsAttack ();

		StartCoroutine (QualifyingResultPanel ());
	}

	IEnumerator QualifyingResultPanel()
	{
		DFCforceQuitMatchWrapper quitMatchWrapper = new DFCforceQuitMatchWrapper();
		quitMatchWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		quitMatchWrapper.round = DFCGM.current.PRIVORAPlayerClub.round;

		yield return StartCoroutine(quitMatchWrapper.sync ());

		// On a server error the response is still synced to memory and the same scene change
		// follows; only the guard is cleared earlier, before the delay.
		if (quitMatchWrapper.hasServerError) {

			isExe = false;
			
			quitMatchWrapper.syncToMemory();

			CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");     
			yield return new WaitForSeconds(0.7f);
			CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
			yield break;
		}

		quitMatchWrapper.syncToMemory ();

		CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");     
		yield return new WaitForSeconds(0.7f);

		isExe = false;

		CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
	}

	void startPracticeResultPanel()
	{
		StartCoroutine (PracticeResultPanel ());
	}

	IEnumerator PracticeResultPanel()
	{	

		PRIVORAStartChallengePracticeWrapper delivery =  DFCGM.current.getDelivery<PRIVORAStartChallengePracticeWrapper>();
        // 因为用户数据缓存到服务器，崩溃退出之后再登录进入，DNA记录的用户数据与服务器不一致导致无法发送服务器请求，报错导致无法退出；服务器未将其作为作弊情况，正常现象，目前直接客户端处理
        if (delivery == null)
        {

            isExe = false;

            yield break;
        }

        // Reports a fixed 0 to 3 score, with the level and id taken from the stored practice
        // delivery.
        var practiceOverMatchWrapper = new PRIVORAPracticeOverMatchWrapper();
		practiceOverMatchWrapper.ourGoal = 0;
		practiceOverMatchWrapper.npcGoal = 3;
		practiceOverMatchWrapper.practiceLevel = delivery.practiceLevel;
		practiceOverMatchWrapper.practiceId = delivery.practiceId;

		yield return StartCoroutine(practiceOverMatchWrapper.sync ());

		if (practiceOverMatchWrapper.hasServerError) {

			isExe = false;

			practiceOverMatchWrapper.syncToMemory();

			CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");     
			yield return new WaitForSeconds(0.7f);
			CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
			yield break;
		}

		practiceOverMatchWrapper.syncToMemory ();

		CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");     
		yield return new WaitForSeconds(0.7f);

		isExe = false;

		CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
		// The delivery is cleared only on this success path; the error path above leaves it in
		// place.
		DFCGM.current.clearDelivery ();
	}

	void startTowerResultPanel()
	{
		StartCoroutine (TowerResultPanel ());
	}

	IEnumerator TowerResultPanel()
	{	
		// As with practice, a missing tower delivery only clears the guard.
		PRIVORAStartChallengeTowerWrapper delivery =  DFCGM.current.getDelivery<PRIVORAStartChallengeTowerWrapper>();
		if (delivery == null)
		{
			isExe = false;
			yield break;
		}
		var towerOverMatchWrapper = new PRIVORATowerOverMatchWrapper();
		towerOverMatchWrapper.ball = -3;
		towerOverMatchWrapper.stepId = delivery.stepId;
		towerOverMatchWrapper.clubInfoStr = "";
		towerOverMatchWrapper.cardIdArray = new int[0];

		yield return StartCoroutine(towerOverMatchWrapper.sync ());

		if (towerOverMatchWrapper.hasServerError) {

			isExe = false;

			towerOverMatchWrapper.syncToMemory();

			CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");     
			yield return new WaitForSeconds(0.7f);
			CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
			yield break;
		}

		towerOverMatchWrapper.syncToMemory ();

		CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");     
		yield return new WaitForSeconds(0.7f);

		isExe = false;

		CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
		DFCGM.current.clearDelivery ();
	}

	void startCustomResultPanel()
	{
		StartCoroutine (customResultPanel ());
	}

	/// <summary>
	/// Custom and fetter-guide matches send nothing to the server and do not clear isExe here;
	/// after the delay they go straight to the community scene.
	/// </summary>
	IEnumerator customResultPanel()
	{	
		CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");     
		yield return new WaitForSeconds(0.7f);
		CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
		DFCGM.current.clearDelivery ();
	}

}
