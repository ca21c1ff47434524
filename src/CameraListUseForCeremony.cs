/*
 * Runs the pre-match camera intro and decides which match UI is visible around it. Start checks
 * the club state: practice and first-entry modes show a small set of UI and stop. A normal match
 * hides the UI and, when showAppearence is set, plays cam0 and then cam[0] to cam[2], each on
 * timed animator layers. Afterwards it restores the UI, resets player positions, centres the ball
 * and deactivates this object. UIInfos_ entries are matched by object name, and the golden-award
 * and world-boss counters are hidden by zero scale. vsInfo_ and vsBallerList_ are destroyed at the
 * end. startNewClubCamera replays nearly the same intro from outside, and showMatchInterface is
 * the shared step that brings the interface back.
 */
using UnityEngine;
using System.Collections;

public class CameraListUseForCeremony : MonoBehaviour {

	/// <summary>
	/// cam0 is the opening shot; cam must hold at least three shots, used as indices 0, 1 and 2 in
	/// that order.
	/// </summary>
	[SerializeField]
	Transform[] cam;
	[SerializeField]
	Transform cam0;

    /// <summary>
    /// Entries are picked out by GameObject name, such as JoystickButtons, Other3D or ExitGame, and
    /// null entries are skipped in every loop.
    /// </summary>
    [SerializeField]
    GameObject[] UIInfos_;

    [SerializeField]
    GameObject skipButton_;

	[SerializeField]
	GameObject vsInfo_;
	[SerializeField]
	GameObject vsBallerList_;

    /// <summary>
    /// Shown only when the player enters the game for the first time, and hidden again through
    /// closeTrainFirstCamera.
    /// </summary>
    [SerializeField]
    Transform tainFirstCamera;
    
    /// <summary>
    /// This counter and worldBossExp_ are hidden by scaling to zero and shown by scale one, so they
    /// stay active while hidden.
    /// </summary>
    [SerializeField]
    protected GameObject goldenAwardCount_;

    [SerializeField]
    protected GameObject worldBossExp_;

    public void closeTrainFirstCamera() {
        tainFirstCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the coroutine on this component, so the object must be active; vsInfo_ and
    /// vsBallerList_ must not yet be destroyed by an earlier intro.
    /// </summary>
    public void startNewClubCamera(){
        StartCoroutine(startNewClubCameraNow());
    }

    /// <summary>
    /// Total camera time is 2.3 + 4.167 + 2.167 + 2 = 10.634 s, and the baller list appears at 7 s,
    /// during the cam[1] shot.
    /// </summary>
    System.Collections.IEnumerator startNewClubCameraNow(){

        for (int i = 0, max = UIInfos_.Length; i < max; i++) {
            if (UIInfos_[i] == null) {
                continue;
            }
            UIInfos_[i].SetActive(false);
        }

        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards) {
            goldenAwardCount_.transform.localScale = Vector3.zero;
        }

        if (CoreGameManager.currentMatchType == MatchType.GuildWorldBoss) {
            worldBossExp_.transform.localScale = Vector3.zero;
        }

        // A new club cannot skip its intro; any other club gets the skip button.
        if (GM.current.playerClub.isNewClub()) {
            skipButton_.SetActive(false);
        } else {
            skipButton_.SetActive(true);
        }
        vsInfo_.SetActive(false);
        vsBallerList_.SetActive(false);
        
        // The opening camera is turned on only after the end of this frame.
        yield return new WaitForEndOfFrame();
        cam0.gameObject.SetActive(true);
        if (GM.current.showAppearence) {
            if (GM.current.playerClub.isNewClub()) {
                
                CMM.current.playBackgroudMusic("Audio/enterCoreGame");
                // The action sequence runs beside the coroutine: an empty callback fires at 4.5 s,
                // then at 4.5 + 2.5 = 7 s vsInfo_ is hidden and the baller list is shown.
                transform.runActions(
                    new CCSequence(
                        new CCDelayTime(4.5f),
                        new CCCallFunc(() => {
                        }),
                        new CCDelayTime(2.5f),
                        new CCCallFunc(() => {
                            vsInfo_.SetActive(false);
                            vsBallerList_.SetActive(true);
                           
                        })
                    )
                );
                
                // Layer 0 is muted and one random layer is fully weighted; Random.Range on
                // integers excludes its upper bound, so this picks layer 1 to 5.
                cam0.GetComponent<Animator>().SetLayerWeight(0, 0f);
                cam0.GetComponent<Animator>().SetLayerWeight(Random.Range(1, 6), 1f);
                yield return new WaitForSeconds(2.3f);
                cam0.gameObject.SetActive(false);
                cam[0].gameObject.SetActive(true);
                cam[0].GetComponent<Animator>().SetLayerWeight(2, 1f);
                yield return new WaitForSeconds(4.167f);
                cam[0].gameObject.SetActive(false);
                cam[1].gameObject.SetActive(true);
                // Picks layer 1, 2 or 3, and cam[2] below does the same.
                cam[1].GetComponent<Animator>().SetLayerWeight(Random.Range(1, 4), 1f);
                yield return new WaitForSeconds(2.167f);
                cam[1].gameObject.SetActive(false);
                cam[2].gameObject.SetActive(true);
                cam[2].GetComponent<Animator>().SetLayerWeight(Random.Range(1, 4), 1f);
                yield return new WaitForSeconds(2f);
                
                vsInfo_.SetActive(false);
                vsBallerList_.SetActive(false);
            }
            // The match cameras come back only after the intro, and the players are then reset to
            // their places.
            CoreGameManager.current.switchCameras.gameObject.SetActive(true);
            CoreGameManager.current.resetBallerPos();
            // A new club gets back only a fixed set of panels, including TeamStatisticData, while
            // its golden-award and world-boss counters stay at zero scale.
            if (GM.current.playerClub.isNewClub()) {
                for (int i = 0, max = UIInfos_.Length; i < max; i++) {
                    if (UIInfos_[i] == null) {
                        continue;
                    }
                    if (GM.current.playerClub.isNewClub() && (UIInfos_[i].name == "JoystickButtons" || UIInfos_[i].name == "ScoreBoard" || UIInfos_[i].name == "Other3D" || UIInfos_[i].name == "RadarPanel" || UIInfos_[i].name == "TeamStatisticData")) {
                        UIInfos_[i].SetActive(true);
                    } 
                }
            } else {
                // Other clubs get every panel back and their counters scaled back to one.
                for (int i = 0, max = UIInfos_.Length; i < max; i++) {
                    if (UIInfos_[i] == null) {
                        continue;
                    }
                    UIInfos_[i].SetActive(true);
                }

                if (CoreGameManager.currentMatchType == MatchType.GoldenAwards) {
                    goldenAwardCount_.transform.localScale = new Vector3(1f, 1f, 1f);
                }

                if (CoreGameManager.currentMatchType == MatchType.GuildWorldBoss) {
                    worldBossExp_.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }

            skipButton_.SetActive(false);
            // The ball is put back at the centre spot, just above the ground at 0.11.
            CoreGameManager.current.football.transform.position = new Vector3(0, 0.11f, 0);
            // After this the VS objects are gone, so any later call that touches them would fail.
            DestroyImmediate(vsInfo_);
            DestroyImmediate(vsBallerList_);
            yield return new WaitForEndOfFrame();

            // Deactivating the object after one more frame ends the intro and stops this
            // component's coroutines.
            gameObject.SetActive(false);
            yield break;
        }
        // With no intro, the interface is restored at once, as in Start.
        cam0.gameObject.SetActive(false);
        // This restores the counters as well, but the object stays active on this path.
        showMatchInterface();
        skipButton_.SetActive(false);
        DestroyImmediate(vsInfo_);
        DestroyImmediate(vsBallerList_);
    }

    /// <summary>
    /// Shows the match interface again after the ceremony, for a club past the guide.
    /// </summary>
    void showMatchInterface() {
        // JoystickButtons stays as it is in AutoPlay, and ConditionSkipButton is never switched on
        // here.
        for (int i = 0, max = UIInfos_.Length; i < max; i++) {
            if (UIInfos_[i] == null) {
                continue;
            }
            //训练导播 是通软关联 软关联有技能引导，导播中不能关闭技能按钮
            if (CoreGameManager.current.playMode == PlayMode.AutoPlay && UIInfos_[i].name == "JoystickButtons") {
                continue;
            }
            if (UIInfos_[i].name == "ConditionSkipButton") {
                continue;
            }
            UIInfos_[i].SetActive(true);
        }

        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards) {
            goldenAwardCount_.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        if (CoreGameManager.currentMatchType == MatchType.GuildWorldBoss) {
            worldBossExp_.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
	
	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine, so the intro starts by itself when the
	/// object first becomes active.
	/// </summary>
	IEnumerator Start () {

        // First entry shows only the joystick and 3D layer and opens the training camera. It also
        // hides the referee, then stops with this object left active.
        if (GM.current.playerClub.isFirstEnterGame()) {
            for (int i = 0, max = UIInfos_.Length; i < max; i++) {
                if (UIInfos_[i] == null) {
                    continue;
                }
                if (UIInfos_[i].name == "JoystickButtons" || UIInfos_[i].name == "Other3D") {
                    UIInfos_[i].SetActive(true);
                } else {
                    UIInfos_[i].SetActive(false);
                }
            }
            tainFirstCamera.gameObject.SetActive(true);
            Debug.Log("CameraListUseForCeremony tainFirstCamera");
            CoreGameManager.current.refereeBaller.gameObject.SetActive(false);
            yield break;
        } else if (GM.current.playerClub.isTrainGame) {
            for (int i = 0, max = UIInfos_.Length; i < max; i++) {
                if (UIInfos_[i] == null) {
                    continue;
                }
                if (UIInfos_[i].name == "JoystickButtons" || UIInfos_[i].name == "Other3D" || UIInfos_[i].name == "ExitGame") {
                    UIInfos_[i].SetActive(true);
                } else {
                    UIInfos_[i].SetActive(false);
                }
            }
            skipButton_.SetActive(false);
            yield break;
        } else if (GM.current.playerClub.isDownPassCenterGame) {
            for (int i = 0, max = UIInfos_.Length; i < max; i++) {
                if (UIInfos_[i] == null) {
                    continue;
                }
                if (UIInfos_[i].name == "JoystickButtons" || UIInfos_[i].name == "Other3D" || UIInfos_[i].name == "ExitGame") {
                    UIInfos_[i].SetActive(true);
                } else {
                    UIInfos_[i].SetActive(false);
                }
            }
            skipButton_.SetActive(false);
            yield break;
        } else if (GM.current.playerClub.isLongPassBallGame) {
            for (int i = 0, max = UIInfos_.Length; i < max; i++) {
                if (UIInfos_[i] == null) {
                    continue;
                }
                if (UIInfos_[i].name == "JoystickButtons" || UIInfos_[i].name == "Other3D" || UIInfos_[i].name == "ExitGame") {
                    UIInfos_[i].SetActive(true);
                } else {
                    UIInfos_[i].SetActive(false);
                }
            }
            skipButton_.SetActive(false);
            yield break;
        } else {
            // A normal match hides every panel and shrinks the counters before the intro decision;
            // the skip button again depends on whether the club is new.
            for (int i = 0, max = UIInfos_.Length; i < max; i++) {
                if (UIInfos_[i] == null) {
                    continue;
                }
                UIInfos_[i].SetActive(false);
            }

            if (CoreGameManager.currentMatchType == MatchType.GoldenAwards) {
                goldenAwardCount_.transform.localScale = Vector3.zero;
            }

            if (CoreGameManager.currentMatchType == MatchType.GuildWorldBoss) {
                worldBossExp_.transform.localScale = Vector3.zero;
            }

            if (GM.current.playerClub.isNewClub()) {
                skipButton_.SetActive(false);
            } else {
                skipButton_.SetActive(true);
            }
            vsInfo_.SetActive(false);
            vsBallerList_.SetActive(false);

            yield return new WaitForEndOfFrame();
        }

        // cam0 is switched on in every normal-match path, including those that then skip the
        // intro.
        cam0.gameObject.SetActive(true);
        if (GM.current.showAppearence) {
            // The match cameras stay off for the whole intro and come back after the sequence.
            CoreGameManager.current.switchCameras.activeOrInactiveCamera(false);
            if (GM.current.playerClub.isNewClub()) {

                CMM.current.playBackgroudMusic("Audio/enterCoreGame");
                transform.runActions(
                    new CCSequence(
                        new CCDelayTime(4.5f),
                        new CCCallFunc(() => {
                        }),
                        new CCDelayTime(2.5f),
                        new CCCallFunc(() => {
                            vsInfo_.SetActive(false);
                            vsBallerList_.SetActive(true);
                        })
                    )
                );

                cam0.GetComponent<Animator>().SetLayerWeight(0, 0f);
                // For a new club the layer is 1 to 5, but 1 to 4 in the branch for other clubs.
                cam0.GetComponent<Animator>().SetLayerWeight(Random.Range(1, 6), 1f);
                // A new club holds cam0 for 7 s instead of 2.3 s, so the baller list appears just
                // as cam[0] takes over. That makes the sequence 7 + 4.167 + 2.167 + 2 = 15.334 s
                // long.
                yield return new WaitForSeconds(7f);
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
                // Play starts only after the intro: the match state returns to Normal and the time
                // scale is reset.
                CoreGameManager.current.matchState = MatchState.Normal;
                CoreGameManager.current.resetTimeScale();
            } else {
                CMM.current.playBackgroudMusic("Audio/enterCoreGame");
                transform.runActions(
                    new CCSequence(
                        new CCDelayTime(4.5f),
                        new CCCallFunc(() => {
                        }),
                        new CCDelayTime(2.5f),
                        new CCCallFunc(() => {
                            vsInfo_.SetActive(false);
                            vsBallerList_.SetActive(true);
                        })
                    )
                );

                cam0.GetComponent<Animator>().SetLayerWeight(0, 0f);
                cam0.GetComponent<Animator>().SetLayerWeight(Random.Range(1, 5), 1f);
                yield return new WaitForSeconds(2.3f);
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
                CoreGameManager.current.matchState = MatchState.Normal;
                CoreGameManager.current.resetTimeScale();
            }
            CoreGameManager.current.switchCameras.activeOrInactiveCamera(true);
            CoreGameManager.current.resetBallerPos();
            // Unlike startNewClubCameraNow, this whitelist leaves out TeamStatisticData.
            if (GM.current.playerClub.isNewClub()) {
                for (int i = 0, max = UIInfos_.Length; i < max; i++) {
                    if (UIInfos_[i] == null) {
                        continue;
                    }
                    if (GM.current.playerClub.isNewClub() && (UIInfos_[i].name == "JoystickButtons" || UIInfos_[i].name == "ScoreBoard" || UIInfos_[i].name == "Other3D" || UIInfos_[i].name == "RadarPanel")) {
                        UIInfos_[i].SetActive(true);
                    } 
                }
            } else {
                showMatchInterface();
            }
            
            skipButton_.SetActive(false);
            CoreGameManager.current.football.transform.position = new Vector3(0, 0.11f, 0);
            DestroyImmediate(vsInfo_);
            DestroyImmediate(vsBallerList_);
            // Deactivation and the early return mean this path never reaches the final
            // resetTimeScale, which is why it resets above.
            gameObject.SetActive(false);
            yield break;
        } else {
            // In guide mode only the 3D layer stays on, the counters are shrunk and this object is
            // turned off, leaving the UI to other code.
            if (CoreGameManager.current.guideState) {
                for (int i = 0, max = UIInfos_.Length; i < max; i++) {
                    if (UIInfos_[i] == null) {
                        continue;
                    }
                    if (UIInfos_[i].name == "Other3D") {
                        UIInfos_[i].SetActive(true);
                    } else {
                        UIInfos_[i].SetActive(false);
                    }
                }
                if (CoreGameManager.currentMatchType == MatchType.GoldenAwards) {
                    goldenAwardCount_.transform.localScale = Vector3.zero;
                }

                if (CoreGameManager.currentMatchType == MatchType.GuildWorldBoss) {
                    worldBossExp_.transform.localScale = Vector3.zero;
                }
                gameObject.SetActive(false);
            } else {
                // Without an intro the interface comes back at once and the skip button is hidden.
                if (!GM.current.showAppearence) {
                    showMatchInterface();
                    skipButton_.SetActive(false);
                    gameObject.SetActive(false);
                }
            }
        }
        // Only the guide and no-intro paths reach this; the intro and practice paths return
        // earlier.
        CoreGameManager.current.resetTimeScale();
	}
}
