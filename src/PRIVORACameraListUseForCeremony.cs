/*
 * Runs the pre-match intro by toggling the HUD panels in UIInfos_ and a chain of animated cameras.
 * Start runs as a coroutine. The first-entry, train and pass-game flags show a reduced HUD and
 * stop there. Otherwise Start hides the HUD, waits a frame and enables cam0. When showAppearence
 * is set, it then passes control through cam0, cam[0], cam[1] and cam[2] on fixed waits before
 * restoring the HUD and resetting the ball and players. startNewClubCamera replays a shorter chain
 * through its own coroutine. The chain paths destroy vsInfo_ and vsBallerList_ and deactivate this
 * object, which stops its coroutines.
 */
using UnityEngine;
using System.Collections;

public class PRIVORACameraListUseForCeremony : MonoBehaviour {
	[SerializeField]
	private Transform[] cam ;
	[SerializeField]
	private Transform cam0;
	[SerializeField]
	private GameObject[] UIInfos_;
	[SerializeField]
	private GameObject skipButton_;
	[SerializeField]
	private GameObject vsInfo_;
	[SerializeField]
	private GameObject vsBallerList_;
	[SerializeField]
	private Transform tainFirstCamera;

	/// <summary>
	/// Hidden by zero scale rather than deactivation, so it stays active while invisible, and it
	/// goes back to unit scale when the HUD returns.
	/// </summary>
	[SerializeField]
	protected GameObject goldenAwardCount_;

	[SerializeField]
	protected GameObject worldBossExp_;

	public void closeTrainFirstCamera(){
		tainFirstCamera.gameObject.SetActive (false);
	}

	/// <summary>
	/// The coroutine needs this object active, and vsInfo_ and vsBallerList_ must not yet have been
	/// destroyed by another completed sequence.
	/// </summary>
	public void startNewClubCamera(){
		StartCoroutine (startNewClubCameraNow ());
	}

	IEnumerator startNewClubCameraNow(){
		// Hides every panel before the cameras take over; they come back through
		// showNewClubInterface or the loop in the else branch.
		for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
			if (UIInfos_ [i] == null) {
				continue;
			}
			UIInfos_ [i].SetActive (false);
		}
		if(PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards){
			goldenAwardCount_.transform.localScale = Vector3.zero;
		}
	
		if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GuildWorldBoss) {
			worldBossExp_.transform.localScale = Vector3.zero;
		}
		if (DFCGM.current.PRIVORAPlayerClub.isNewClub ()) {
			skipButton_.SetActive (false);
		} else {
			skipButton_.SetActive (true);
		}
		vsInfo_.SetActive (false);
		vsBallerList_.SetActive (false);

		// Lets the hidden HUD render once before cam0 switches on.
		yield return new WaitForEndOfFrame ();
		cam0.gameObject.SetActive (true);

		if (DFCGM.current.showAppearence) {
			if (DFCGM.current.PRIVORAPlayerClub.isNewClub ()) {
				CMM.current.playBackgroudMusic ("Audio/enterCoreGame");
				// This runs on this transform apart from the coroutine. The baller list appears
				// after 4.5 + 2.5 = 7 s. With the waits below, cam[1] starts at 2.3 + 4.167 =
				// 6.467 s, so the list lands during that shot, before the objects are destroyed at
				// about 10.6 s.
				this.transform.runActions(new CCSequence(new CCDelayTime(4.5f),new CCCallFunc(
					()=>{
					}),new CCDelayTime(2.5f),new CCCallFunc(
						()=>{
							vsInfo_.SetActive(false);
							vsBallerList_.SetActive(true);
						}
					)
				));
				// Mutes the base layer and gives full weight to one random layer. The integer
				// Random.Range excludes its upper bound, so the layer is 1 to 5 and the Animator
				// needs at least six layers.
				cam0.GetComponent<Animator> ().SetLayerWeight (0, 0f);
				cam0.GetComponent<Animator> ().SetLayerWeight (Random.Range (1, 6), 1f);
				// Shots last 2.3, 4.167, 2.167 and 2 s, about 10.63 s before the HUD returns.
				yield return new WaitForSeconds (2.3f);
				cam0.gameObject.SetActive(false);
				cam[0].gameObject.SetActive(true);
				cam[0].GetComponent<Animator>().SetLayerWeight(2, 1f);
				yield return new WaitForSeconds(4.167f);
				cam[0].gameObject.SetActive(false);
				cam[1].gameObject.SetActive(true);
				cam[1].GetComponent<Animator>().SetLayerWeight(Random.Range(1, 4), 1f);
				yield return new WaitForSeconds(2.167f);
				cam[1].gameObject.SetActive(false);
				cam[2].gameObject.SetActive(true);
				cam[2].GetComponent<Animator>().SetLayerWeight(Random.Range(1, 4), 1f);
				yield return new WaitForSeconds(2f);
				vsInfo_.SetActive(false);
				vsBallerList_.SetActive(false);
				cam[2].gameObject.SetActive(false);
				// Gives the view back to the switching cameras and resets the players before the
				// HUD reappears.
				PRIVORACoreGameManager.current.switchCameras.activeOrInactiveCamera(true);
				PRIVORACoreGameManager.current.resetBallerPos();
				showNewClubInterface();
				skipButton_.SetActive (false);
				PRIVORACoreGameManager.current.football.transform.position = new Vector3 (0, 0.11f, 0);
				DestroyImmediate(vsInfo_);
				DestroyImmediate(vsBallerList_);
				// Deactivating stops this coroutine, so this must stay the last step.
				gameObject.SetActive (false);
			}
		} else {
			// Without the appearance chain, the switching cameras are enabled only when isCanOpen
			// allows it.
			if(PRIVORACoreGameManager.current.switchCameras.isCanOpen ())
				PRIVORACoreGameManager.current.switchCameras.gameObject.SetActive (true);
			PRIVORACoreGameManager.current.resetBallerPos ();
			if (DFCGM.current.PRIVORAPlayerClub.isNewClub ()) {
				showNewClubInterface();
			} else {
				// Returning clubs get every panel back, and the scaled-down counters return to
				// unit scale.
				for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
					if (UIInfos_ [i] == null) {
						continue;
					}
					UIInfos_ [i].SetActive (true);

				}
				if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards) {
					goldenAwardCount_.transform.localScale = new Vector3 (1f, 1f, 1f);
				}

				if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GuildWorldBoss) {
					worldBossExp_.transform.localScale = new Vector3 (1f, 1f, 1f);
				}
			}
			skipButton_.SetActive (false);

			PRIVORACoreGameManager.current.football.transform.position = new Vector3 (0, 0.11f, 0);

			DestroyImmediate(vsInfo_);
			DestroyImmediate(vsBallerList_);
			yield return new WaitForEndOfFrame ();
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Shows only the five named panels; all others keep their state, which in both callers is
	/// hidden.
	/// </summary>
	void showNewClubInterface(){
		for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
			if (UIInfos_ [i] == null) {
				continue;
			}
			if (UIInfos_ [i].name == "PRIVORAJoystickButtons" || UIInfos_ [i].name == "PRIVORAScoreBoard" || UIInfos_ [i].name == "Other3D" || UIInfos_ [i].name == "PRIVORARadarPanel" || UIInfos_ [i].name == "PRIVORATeamStatisticData") {
				UIInfos_ [i].SetActive (true);
			}
		}
	}

	/// <summary>
	/// The checks run in the order first entry, isTrainGame, isDownPassCenterGame,
	/// isLongPassBallGame, so the first flag that is set decides the HUD.
	/// </summary>
	IEnumerator Start(){
		// Shows only the joystick and Other3D panels, enables the first-entry camera and hides the
		// referee; no intro plays.
		if (DFCGM.current.PRIVORAPlayerClub.isFirstEnterGame ()) {
			for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
				if (UIInfos_ [i] == null) {
					continue;
				}
				if (UIInfos_ [i].name == "PRIVORAJoystickButtons" || UIInfos_ [i].name == "Other3D") {
					UIInfos_ [i].SetActive (true);
				}else{
					UIInfos_ [i].SetActive (false);
				}

			}
			tainFirstCamera.gameObject.SetActive (true);
			PRIVORACoreGameManager.current.refereeBaller.gameObject.SetActive (false);
			yield break;
		}

		// These three flags share one HUD of joystick, Other3D and ExitGame, with no skip button.
		if (DFCGM.current.PRIVORAPlayerClub.isTrainGame) {
			for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
				if (UIInfos_ [i] == null) {
					continue;
				}
				if (UIInfos_ [i].name == "PRIVORAJoystickButtons" || UIInfos_ [i].name == "Other3D" || UIInfos_ [i].name == "ExitGame") {
					UIInfos_ [i].SetActive (true);
				}else{
					UIInfos_ [i].SetActive (false);
				}
			}
			skipButton_.SetActive(false);
			yield break;
		}

		if (DFCGM.current.PRIVORAPlayerClub.isDownPassCenterGame) {
			for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
				if (UIInfos_ [i] == null) {
					continue;
				}
				if (UIInfos_ [i].name == "PRIVORAJoystickButtons" || UIInfos_ [i].name == "Other3D" || UIInfos_ [i].name == "ExitGame") {
					UIInfos_ [i].SetActive (true);
				}else{
					UIInfos_ [i].SetActive (false);
				}
			}
			skipButton_.SetActive(false);
			yield break;
		}

		if (DFCGM.current.PRIVORAPlayerClub.isLongPassBallGame) {
			for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
				if (UIInfos_ [i] == null) {
					continue;
				}
				if (UIInfos_ [i].name == "PRIVORAJoystickButtons" || UIInfos_ [i].name == "Other3D" || UIInfos_ [i].name == "ExitGame") {
					UIInfos_ [i].SetActive (true);
				}else{
					UIInfos_ [i].SetActive (false);
				}
			}
			skipButton_.SetActive(false);
			yield break;
		}

		for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
			if (UIInfos_ [i] == null) {
				continue;
			}
			UIInfos_ [i].SetActive (false);
		}
		if(PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards){
			goldenAwardCount_.transform.localScale = Vector3.zero;
		}

		if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GuildWorldBoss) {
			worldBossExp_.transform.localScale = Vector3.zero;
		}
			if (DFCGM.current.PRIVORAPlayerClub.isNewClub ()) {
				skipButton_.SetActive (false);
			} else {
				skipButton_.SetActive (true);
			}
			vsInfo_.SetActive (false);
			vsBallerList_.SetActive (false);

			yield return new WaitForEndOfFrame ();
			cam0.gameObject.SetActive (true);
			// switchCameras stays off for the whole chain and is turned back on once it ends.
			if (DFCGM.current.showAppearence) {
				PRIVORACoreGameManager.current.switchCameras.activeOrInactiveCamera (false);
				// New clubs hold cam0 for 7 s instead of 2.3 s, so the list scheduled at 7 s
				// appears just as cam[0] starts; the chain lasts 7 + 4.167 + 2.167 + 2 = 15.334 s.
				if (DFCGM.current.PRIVORAPlayerClub.isNewClub ()) {
					CMM.current.playBackgroudMusic ("Audio/enterCoreGame");
					this.transform.runActions (new CCSequence (new CCDelayTime (4.5f), new CCCallFunc (
						() => {
						}), new CCDelayTime (2.5f), new CCCallFunc (
							() => {
								vsInfo_.SetActive (false);
								vsBallerList_.SetActive (true);
							}
					)
					));
					cam0.GetComponent<Animator> ().SetLayerWeight (0, 0f);
					cam0.GetComponent<Animator> ().SetLayerWeight (Random.Range (1, 6), 1f);
					yield return new WaitForSeconds (7f);
					cam0.gameObject.SetActive (false);
					cam [0].gameObject.SetActive (true);
					cam [0].GetComponent<Animator> ().SetLayerWeight (2, 1f);
					yield return new WaitForSeconds (4.167f);
					cam [0].gameObject.SetActive (false);
					cam [1].gameObject.SetActive (true);
					cam [1].GetComponent<Animator> ().SetLayerWeight (Random.Range (1, 4), 1f);
					yield return new WaitForSeconds (2.167f);
					cam [1].gameObject.SetActive (false);
					cam [2].gameObject.SetActive (true);
					cam [2].GetComponent<Animator> ().SetLayerWeight (Random.Range (1, 4), 1f);
					yield return new WaitForSeconds (2f);
					vsInfo_.SetActive (false);
					vsBallerList_.SetActive (false);
					// Both branches set the match state to Normal and reset the time scale once
					// the shots end.
					PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;

					PRIVORACoreGameManager.current.resetTimeScale ();
				} else {
					CMM.current.playBackgroudMusic ("Audio/enterCoreGame");
					this.transform.runActions (new CCSequence (new CCDelayTime (4.5f), new CCCallFunc (
						() => {
						}), new CCDelayTime (2.5f), new CCCallFunc (
							() => {
								vsInfo_.SetActive (false);
								vsBallerList_.SetActive (true);
							}
					)
					));
					cam0.GetComponent<Animator> ().SetLayerWeight (0, 0f);
					// Returning clubs pick cam0's layer from 1 to 4.
					cam0.GetComponent<Animator> ().SetLayerWeight (Random.Range (1, 5), 1f);
					yield return new WaitForSeconds (2.3f);
					cam0.gameObject.SetActive (false);
					cam [0].gameObject.SetActive (true);
					cam [0].GetComponent<Animator> ().SetLayerWeight (2, 1f);
					yield return new WaitForSeconds (4.167f);
					cam [0].gameObject.SetActive (false);
					cam [1].gameObject.SetActive (true);
					cam [1].GetComponent<Animator> ().SetLayerWeight (Random.Range (1, 4), 1f);
					yield return new WaitForSeconds (2.167f);
					cam [1].gameObject.SetActive (false);
					cam [2].gameObject.SetActive (true);
					cam [2].GetComponent<Animator> ().SetLayerWeight (Random.Range (1, 4), 1f);
					yield return new WaitForSeconds (2f);
					vsInfo_.SetActive (false);
					vsBallerList_.SetActive (false);
					PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;

					PRIVORACoreGameManager.current.resetTimeScale ();
				}
				PRIVORACoreGameManager.current.switchCameras.activeOrInactiveCamera (true);
				PRIVORACoreGameManager.current.resetBallerPos ();
				if (DFCGM.current.PRIVORAPlayerClub.isNewClub ()) {
					for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
						if (UIInfos_ [i] == null) {
							continue;
						}
						// These four names leave out PRIVORATeamStatisticData, unlike
						// showNewClubInterface.
						if (UIInfos_ [i].name == "PRIVORAJoystickButtons" || UIInfos_ [i].name == "PRIVORAScoreBoard" || UIInfos_ [i].name == "Other3D" || UIInfos_ [i].name == "PRIVORARadarPanel") {
							UIInfos_ [i].SetActive (true);
						}
					}
				} else {
					for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
						if (UIInfos_ [i] == null) {
							continue;
						}
					    // In auto-play the joystick panel stays hidden, and this loop never shows
					    // PRIVORAConditionSkipButton.
					    if(PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay && UIInfos_ [i].name == "PRIVORAJoystickButtons"){		

						}else if(UIInfos_ [i].name == "PRIVORAConditionSkipButton"){
						}else{
							UIInfos_ [i].SetActive (true);
						}
					}
					if(PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards){
						goldenAwardCount_.transform.localScale = new Vector3(1f,1f,1f);
					}	

					if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GuildWorldBoss) {
						worldBossExp_.transform.localScale = new Vector3 (1f, 1f, 1f);
					}
				}
				skipButton_.SetActive (false);

				PRIVORACoreGameManager.current.football.transform.position = new Vector3 (0, 0.11f, 0);

				DestroyImmediate (vsInfo_);
				DestroyImmediate (vsBallerList_);
				gameObject.SetActive (false);
			} else {
				// With guideState set, only Other3D shows and the counters stay at zero scale; the
				// object turns off without resetting the time scale.
				if (PRIVORACoreGameManager.current.guideState) {
					for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
						if (UIInfos_ [i] == null) {
							continue;
						}
						if (UIInfos_ [i].name == "Other3D") {
							UIInfos_ [i].SetActive (true);
						} else {
							UIInfos_ [i].SetActive (false);
						}
					}
					if(PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards){
						goldenAwardCount_.transform.localScale = Vector3.zero;
					}

					if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GuildWorldBoss) {
						worldBossExp_.transform.localScale = Vector3.zero;
					}
					gameObject.SetActive (false);
				} else {
					if (!DFCGM.current.showAppearence) {
						for (int i = 0, len = UIInfos_.Length; i < len; ++i) {
							if (UIInfos_ [i] == null) {
								continue;
							}
							if(PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay && UIInfos_ [i].name == "PRIVORAJoystickButtons"){
								
							}else if(UIInfos_ [i].name == "PRIVORAConditionSkipButton"){
							}else{
								UIInfos_ [i].SetActive (true);
							}
						}
						if(PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GoldenAwards){
							goldenAwardCount_.transform.localScale = new Vector3(1f,1f,1f);
						}

						if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GuildWorldBoss) {
							worldBossExp_.transform.localScale = new Vector3 (1f, 1f, 1f);
						}
						skipButton_.SetActive (false);
						gameObject.SetActive (false);
					}
					// This still runs after the deactivation above, because the current step goes
					// on until the coroutine's next yield.
					PRIVORACoreGameManager.current.resetTimeScale ();
				}
			}
	}
}
