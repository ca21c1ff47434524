/*
 * Sets up, resets and tears down the training drills (two- and three-person pass,
 * down-pass-center, long-pass) and starts matches and guided sessions for CoreGameManager. The
 * drill reset methods switch on only the ballers a drill uses, put them and the ball at fixed
 * positions, and make one baller both lastHoldingBaller and selectedBaller; the pass drills also
 * set matchState. The start coroutines wait one frame and then apply buffs chosen by baller index.
 * The failed coroutines clear buff values and restart a drill coroutine after one second. The
 * close coroutines hide ballers, clear selection and data, and put the ball back under this
 * object. The kinetic helpers switch between the physics football and kFootball by toggling their
 * mesh renderers, and resetBallToGroundExc steers the ball toward a baller each frame until the
 * ball is attached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Random = UnityEngine.Random;
using System;
using Spine.Unity;
using DG.Tweening;

public partial class CoreGameManager : MonoBehaviour, ICCFixedUpdateDispatcher {

    /// <summary>
    /// Waits one frame, then gives the LargeAttack buff to team A's non-keeper ballers with index 9
    /// or 10 and to team B's ballers with index 0, 7 or 1. Each buff value is reset and then seeded
    /// from that baller's attackPower(). Only team A skips goalkeepers. Each matching team B baller
    /// adds a 0.2 second pause, so three matches stretch the coroutine to about 0.6 seconds.
    /// </summary>
    IEnumerator closeTrainGame3PersonNow() {
        yield return null;
        for (int i = 0; i < teamA.ballers.Length; i++) {
            Baller currentBaller = teamA.ballers[i];
            if (currentBaller is GoalKeeper) continue;
            // Matching is by the baller's slot in the team (Baller.index), the slots the drill
            // places on the pitch.
            if (currentBaller.index == 9 || currentBaller.index == 10) {
                currentBaller.setBuffType(BuffType.LargeAttack);
                currentBaller.resetMotherBuffValueForTrainGame();
                currentBaller.makeBuffMotherCallback(currentBaller.attackPower());
            }
        }
        for (int i = 0; i < teamB.ballers.Length; i++) {
            Baller currentBaller = teamB.ballers[i];
            if (currentBaller.index == 0 || currentBaller.index == 7 || currentBaller.index == 1) {
                currentBaller.setBuffType(BuffType.LargeAttack);
                // The pause falls after the buff type is set and before its value is reset and
                // applied, so the type is visible for 0.2 seconds before the value arrives.
                yield return new WaitForSeconds(0.2f);
                currentBaller.resetMotherBuffValueForTrainGame();
                currentBaller.makeBuffMotherCallback(currentBaller.attackPower());
            }
        }
    }

    /// <summary>
    /// The coroutine yields one frame before doing any teardown, so nothing has changed yet when
    /// this method returns.
    /// </summary>
    void resetTrainGame2Person() {
        StartCoroutine(resetTrainGame2PersonNow());
    }

    /// <summary>
    /// resetTrainGame3PersonNow yields only at its end, so the whole teardown runs inside this
    /// StartCoroutine call, before it returns.
    /// </summary>
    void resetTrainGame3Person(int[] ids) {
        StartCoroutine(resetTrainGame3PersonNow(ids));            
    }
    
    /// <summary>
    /// Hides every baller on both teams, the referee's left and right ballers, and the referee. It
    /// releases the ball holder and selection, disables the ball collider and reparents the ball
    /// under this manager.
    /// </summary>
    IEnumerator resetTrainGame2PersonNow() {
        yield return null;

        for (int i = 0; i < teamB.ballers.Length; i++) {
            Baller currentBaller = teamB.ballers[i];
            // On team B only the keeper is restored (heartbeat buff reset, detached through
            // ZalsaRexManager.removeFromParent, HP refilled). Every team B baller, keeper
            // included, is then hidden.
            if (currentBaller is GoalKeeper) {
                currentBaller.resetTrainGame2PersonHeartbeatBuffEffect();
                ZalsaRexManager.removeFromParent(currentBaller.transform);
                currentBaller.initHPValue();
            }
            currentBaller.gameObject.SetActive(false);
        }
        for (int i = 0; i < refereeBaller.ballerLefts.Length; i++) {
            Baller currentBaller = refereeBaller.ballerLefts[i];
            currentBaller.gameObject.SetActive(false);
        }
        for (int i = 0; i < refereeBaller.ballerRights.Length; i++) {
            Baller currentBaller = refereeBaller.ballerRights[i];
            currentBaller.gameObject.SetActive(false);
        }
        // selectedBaller is dereferenced before it is cleared, so this expects a drill reset to
        // have set it. Each drill reset in this file does.
        selectedBaller.useAI = false;
        lastHoldingBaller = null;
        selectedBaller = null;
        for (int i = 0; i < teamA.ballers.Length; i++) {
            Baller currentBaller = teamA.ballers[i];
            // The keeper gets its HP back before its data is cleared below.
            if (currentBaller is GoalKeeper) {
                currentBaller.initHPValue();
            }
            removeSkillEffect(currentBaller.transform);
            currentBaller.resetTrainGame2PersonHeartbeatBuffEffect();
            currentBaller.data = null;
            currentBaller.gameObject.SetActive(false);
        }
        refereeBaller.gameObject.SetActive(false);
        football.setColliderEnabled(false);
        // Reparenting under this manager detaches the ball from any baller's handRoot, where
        // resetBallToGroundExc may have parented it.
        football.transform.parent = transform;
    }


    /// <summary>
    /// Same teardown as the two-person version, except that team B keepers are not restored and
    /// there is no one-frame wait before the work begins.
    /// </summary>
    IEnumerator resetTrainGame3PersonNow(int[] ids) {
        for (int i = 0; i < teamB.ballers.Length; i++) {
            Baller currentBaller = teamB.ballers[i];
            currentBaller.gameObject.SetActive(false);
        }
        for (int i = 0; i < refereeBaller.ballerLefts.Length; i++) {
            Baller currentBaller = refereeBaller.ballerLefts[i];
            currentBaller.gameObject.SetActive(false);
        }
        for (int i = 0; i < refereeBaller.ballerRights.Length; i++) {
            Baller currentBaller = refereeBaller.ballerRights[i];
            currentBaller.gameObject.SetActive(false);
        }
        selectedBaller.useAI = false;
        lastHoldingBaller = null;
        selectedBaller = null;
        for (int i = 0; i < teamA.ballers.Length; i++) {
            Baller currentBaller = teamA.ballers[i];
            if (currentBaller is GoalKeeper) {
                currentBaller.initHPValue();
            }
            removeSkillEffect(currentBaller.transform);
            currentBaller.resetTrainGame2PersonHeartbeatBuffEffect();
            currentBaller.data = null;
            currentBaller.gameObject.SetActive(false);
        }
        refereeBaller.gameObject.SetActive(false);
        football.setColliderEnabled(false);
        football.transform.parent = transform;
        yield return null;
    }


	/// <summary>
	/// Sets up the two-person pass drill. The ball sits at (0.4, 0.145, -4.92), next to slot 9,
	/// which faces +z at z = -5.5. Slot 10 faces back toward it from z = 3.5 and is marked with
	/// skill effect 401. Slot 9 then holds the ball and is selected, the whistle plays and
	/// matchState moves to TrainGame2PersonPass.
	/// </summary>
	void resetTrainGame2PersonPass() {
		football.setColliderEnabled(true);
		// stopKinetic halts kFootball and shows the physics ball's mesh, so the ball placed below
		// is the visible one.
		stopKinetic();
		football.transform.position = new Vector3(0.4f, 0.145f, -4.92f);

		if (refereeBaller != null) {
			refereeBaller.gameObject.SetActive(false);
		}

		// Other ballers are not hidden here; this relies on the earlier teardown or on
		// GuideStartGame having hidden them.
		teamA.ballers[9].gameObject.SetActive(true);
		teamA.ballers[10].gameObject.SetActive(true);
		teamA.ballers[9].stopTickMoveTo = true;
		teamA.ballers[10].stopTickMoveTo = true;
		teamA.ballers[9].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		teamA.ballers[9].transform.position = new Vector3(0f, 0f, -5.5f);
		teamA.ballers[10].transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		teamA.ballers[10].transform.position = new Vector3(0f, 0f, 3.5f);
		removeSkillEffect(teamA.ballers[9].transform);
		// removeSkillEffect on slot 9 and showSkillEffect on slot 10 leave the marker only on the
		// receiver, even when this reset repeats.
		showSkillEffect(teamA.ballers[10].transform, 401);

		lastHoldingBaller = teamA.ballers[9];
		selectedBaller = teamA.ballers[9];
		// The collider is enabled at the top of this method and ends disabled. The three-person
		// reset leaves it enabled.
		football.setColliderEnabled(false);
		
		if (switchCameras != null) {
			switchCameras.correctCurrentCamera();
		}
        // Music stops and the sound-effect volume is forced to 1 before the whistle, so the
        // whistle plays at full volume whatever the earlier setting.
        CMM.current.backgroudMusic.Stop();
        CMM.current.soundEffect.volume = 1;
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");
		// matchState changes last, after the positions, ball holder and camera are ready.
		matchState = MatchState.TrainGame2PersonPass;
	}

	/// <summary>
	/// Sets up the three-person pass drill as a triangle. The ball is at (-2.44, 0.145, -3.6) near
	/// slot 8 at (-2.62, -4.16), which faces +z. Slot 9 stands at x = 5.92 turned -90 degrees, and
	/// slot 10 at z = 4.2 faces back. Slots 9 and 10 both carry effect 401. The ball's rigidbody
	/// motion is also stopped here, and its collider stays enabled.
	/// </summary>
	void resetTrainGame3PersonPass() {
        stopKinetic();
        football.setColliderEnabled(true);
        football.StopRigibodyMove();
		football.transform.position = new Vector3(-2.44f, 0.145f, -3.6f);

		if (refereeBaller != null) {
			refereeBaller.gameObject.SetActive(false);
		}

		teamA.ballers[8].gameObject.SetActive(true);
		teamA.ballers[9].gameObject.SetActive(true);
		teamA.ballers[10].gameObject.SetActive(true);
		teamA.ballers[8].stopTickMoveTo = true;
		teamA.ballers[9].stopTickMoveTo = true;
		teamA.ballers[10].stopTickMoveTo = true;
		teamA.ballers[8].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		teamA.ballers[8].transform.position = new Vector3(-2.62f, 0f, -4.16f);
		teamA.ballers[9].transform.rotation = Quaternion.Euler(new Vector3(0f, -90f, 0f));
		teamA.ballers[9].transform.position = new Vector3(5.92f, 0f, 0f);
		teamA.ballers[10].transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		teamA.ballers[10].transform.position = new Vector3(-2.62f, 0f, 4.2f);
		removeSkillEffect(teamA.ballers[8].transform);
		showSkillEffect(teamA.ballers[9].transform, 401);
		showSkillEffect(teamA.ballers[10].transform, 401);

		// Slot 8 becomes holder and selected baller, so it is the one whose useAI flag the close
		// coroutine clears.
		lastHoldingBaller = teamA.ballers[8];
		selectedBaller = teamA.ballers[8];
		if (switchCameras != null) {
			switchCameras.correctCurrentCamera();
		}

        CMM.current.backgroudMusic.Stop();
        CMM.current.soundEffect.volume = 1f;
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");
		matchState = MatchState.TrainGame3PersonPass;
	}

	public void startDownPassCenterGame() {
		StartCoroutine(startDownPassCenterGameNow());
	}

	/// <summary>
	/// Waits one frame, then buffs every baller on both teams; no baller is skipped. See the rule
	/// below.
	/// </summary>
	IEnumerator startDownPassCenterGameNow() {
        yield return null;

		for (int i = 0; i < teamA.ballers.Length; i++) {
			Baller currentBaller = teamA.ballers[i];
            // Slots 7 and 10 get a pass buff with value 5; everyone else gets a miss buff
            // with value 2. This applies to both teams.
            if(currentBaller.index == 7 || currentBaller.index == 10 ) {
                currentBaller.setBuffType(BuffType.LargePass);
                // In every buff applied in this file the value is reset just before the callback
                // adds the new amount.
                currentBaller.resetHeBuffValue();
                currentBaller.makeHeBuffCallback(5);
            } else {
                currentBaller.setBuffType(BuffType.LargeMiss);
                currentBaller.resetSheBuffValue();
                currentBaller.makeSheBuffCallback(2);
            }
		}
		for (int i = 0; i < teamB.ballers.Length; i++) {
			Baller currentBaller = teamB.ballers[i];
            if(currentBaller.index == 7 || currentBaller.index == 10 ) {
                currentBaller.setBuffType(BuffType.LargePass);
                currentBaller.resetHeBuffValue();
                currentBaller.makeHeBuffCallback(5);
            } else {
                currentBaller.setBuffType(BuffType.LargeMiss);
                currentBaller.resetSheBuffValue();
                currentBaller.makeSheBuffCallback(2);
            }
		}
	}

	/// <summary>
	/// Sets up the down-pass-center drill. Team A's slot 7 stands with the ball at x = -31 and slot
	/// 10 waits at the origin. Team B's slot 7 is at (-31, 0.1, 30) and slot 0 far off at z = 50,
	/// both turned 180 degrees. Unlike the pass drills, this does not set matchState or play the
	/// whistle.
	/// </summary>
	void resetDownPassCenterGame()
	{
		football.setColliderEnabled(true);
		stopKinetic();
		football.transform.position = new Vector3(-31f, 0.11f, 0f);

		if (refereeBaller != null) {
			refereeBaller.gameObject.SetActive(false);
		}

		teamA.ballers[7].gameObject.SetActive(true);
		teamA.ballers[10].gameObject.SetActive(true);
		// Writes 30 into team A's points for this drill; the long-pass reset writes 6.
		teamA.data.points = 30;
		teamA.ballers[7].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		teamA.ballers[7].transform.position = new Vector3(-31f, 0f, 0f);
		teamA.ballers[10].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		teamA.ballers[10].transform.position = new Vector3(0f, 0f, 0f);
        // Only the passer's temporary velocity is zeroed on team A. The long-pass reset zeroes
        // both of its team A ballers.
        teamA.ballers[7].setTempVelocity(Vector3.zero, 0f, 0f);

		lastHoldingBaller = teamA.ballers[7];
		selectedBaller = teamA.ballers[7];
		football.setColliderEnabled(false);

		teamB.ballers[7].gameObject.SetActive(true);
		teamB.ballers[0].gameObject.SetActive(true);
        teamB.ballers[7].setTempVelocity(Vector3.zero, 0f, 0f);
		teamB.ballers[7].transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		teamB.ballers[7].transform.position = new Vector3(-31f, 0.1f, 30f);
		teamB.ballers[0].transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		teamB.ballers[0].transform.position = new Vector3(0f, 0f, 50f);

		if (switchCameras != null) {
			switchCameras.correctCurrentCamera();
		}
	}

	void doDownPassCenterGameFailed(int[] ids) {
		StartCoroutine(doDownPassCenterGameFailedNow(ids));
	}

	IEnumerator doDownPassCenterGameFailedNow(int[] ids) {
		// Clears the copied skill data and both buff values on every baller; after 1 second the
		// drill is replayed with the guide lines given by ids.
		for (int i = 0; i < teamA.ballers.Length; i++) {
			Baller currentBaller = teamA.ballers[i];
            currentBaller.resetSkillDataCopy();
            currentBaller.resetHeBuffValue();
            currentBaller.resetSheBuffValue();
		}
		for (int i = 0; i < teamB.ballers.Length; i++) {
			Baller currentBaller = teamB.ballers[i];
            currentBaller.resetSkillDataCopy();
            currentBaller.resetHeBuffValue();
            currentBaller.resetSheBuffValue();
		}
		// The restart goes through a new StartCoroutine, so this coroutine finishes right after
		// launching it.
		yield return new WaitForSeconds(1f);
		StartCoroutine(replayDownPassCenterTrainGame(ids));
	}

	void closeDownPassCenterGame() {
		StartCoroutine(closeDownPassCenterGameNow());
	}

	/// <summary>
	/// Same teardown as the pass drills, but without the heartbeat buff reset. It yields only at
	/// the end, so everything runs inside the StartCoroutine call.
	/// </summary>
	IEnumerator closeDownPassCenterGameNow() {

		for (int i = 0; i < teamB.ballers.Length; i++) {
			Baller currentBaller = teamB.ballers[i];
			currentBaller.gameObject.SetActive(false);
		}
		for (int i = 0; i < refereeBaller.ballerLefts.Length; i++) {
			Baller currentBaller = refereeBaller.ballerLefts[i];
			currentBaller.gameObject.SetActive(false);
		}
		for (int i = 0; i < refereeBaller.ballerRights.Length; i++) {
			Baller currentBaller = refereeBaller.ballerRights[i];
			currentBaller.gameObject.SetActive(false);
		}
		selectedBaller.useAI = false;
		lastHoldingBaller = null;
		selectedBaller = null;
		for (int i = 0; i < teamA.ballers.Length; i++) {
			Baller currentBaller = teamA.ballers[i];
			if (currentBaller is GoalKeeper) {
				currentBaller.initHPValue();
			}
			removeSkillEffect(currentBaller.transform);
			// The keeper gets its HP back before its data is cleared.
			currentBaller.data = null;
			currentBaller.gameObject.SetActive(false);
		}
		refereeBaller.gameObject.SetActive(false);
		football.setColliderEnabled(false);
		football.transform.parent = transform;
        yield return null;
	}

	public void startLongPassBallGame() {
		StartCoroutine(startLongPassBallNow());
	}

	/// <summary>
	/// Waits one frame, then buffs only four ballers: team A slots 1 and 10 and team B slots 0 and
	/// 7. Everyone else keeps whatever buff they had.
	/// </summary>
	IEnumerator startLongPassBallNow() {
        yield return null;

		for (int i = 0; i < teamA.ballers.Length; i++) {
			Baller currentBaller = teamA.ballers[i];
			// Slot 1 gets the short-pass buff (5) and slot 10 the control buff (2). On team B,
			// 0 gets pass and 7 gets miss.
			if (currentBaller.index == 1) {
                currentBaller.setBuffType(BuffType.LargeShortPass);
                currentBaller.resetHeBuffValue();
                currentBaller.makeHeBuffCallback(5);
			}
            if (currentBaller.index == 10) {
                currentBaller.setBuffType(BuffType.LargeControl);
                currentBaller.resetSheBuffValue();
                currentBaller.makeSheBuffCallback(2);
			}
		}
		for (int i = 0; i < teamB.ballers.Length; i++) {
			Baller currentBaller = teamB.ballers[i];
			if (currentBaller.index == 0) {
                currentBaller.setBuffType(BuffType.LargePass);
                currentBaller.resetHeBuffValue();
                currentBaller.makeHeBuffCallback(5);
			}
            if (currentBaller.index == 7) {
                currentBaller.setBuffType(BuffType.LargeMiss);
                currentBaller.resetSheBuffValue();
                currentBaller.makeSheBuffCallback(2);
            }
		}
	}

	/// <summary>
	/// Sets up the long-pass drill along the x = 0 line. Team A's slot 1 holds the ball at z = -21
	/// and slot 10 waits at z = -4. Team B's slot 7 stands in between at z = 1 and slot 0 far off
	/// at z = 50, both facing -z. Team A's points are set to 6.
	/// </summary>
	void resetLongPassBallGame()
	{
		football.setColliderEnabled(true);
		stopKinetic();
		football.transform.position = new Vector3(0f, 0.11f, -21f);

		if (refereeBaller != null) {
			refereeBaller.gameObject.SetActive(false);
		}

		teamA.ballers[1].gameObject.SetActive(true);
		teamA.ballers[10].gameObject.SetActive(true);
		teamA.data.points = 6;
		teamA.ballers[1].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		teamA.ballers[1].transform.position = new Vector3(0f, 0f, -21f);
		teamA.ballers[10].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		teamA.ballers[10].transform.position = new Vector3(0f, 0f, -4f);
        teamA.ballers[1].setTempVelocity(Vector3.zero, 0f, 0f);
        teamA.ballers[10].setTempVelocity(Vector3.zero, 0f, 0f);

		lastHoldingBaller = teamA.ballers[1];
		selectedBaller = teamA.ballers[1];
		football.setColliderEnabled(false);

		teamB.ballers[7].gameObject.SetActive(true);
		teamB.ballers[0].gameObject.SetActive(true);
		teamB.ballers[7].setTempVelocity(Vector3.zero, 0f, 0f);
        // Team B's slot 0 goes through resetTempVelocity(0, 0). The other ballers here use
        // setTempVelocity with a zero vector.
        teamB.ballers[0].resetTempVelocity(0f, 0f);
		teamB.ballers[7].transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		teamB.ballers[7].transform.position = new Vector3(0f, 0f, 1f);
		teamB.ballers[0].transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		teamB.ballers[0].transform.position = new Vector3(0f, 0f, 50f);

		if (switchCameras != null) {
			switchCameras.correctCurrentCamera();
		}
	}

	void doLongPassBallGameFailed(int[] ids) {
		StartCoroutine(doLongPassBallGameFailedNow(ids));
	}

	/// <summary>
	/// Clears the same per-baller state as the down-pass failure. After one second it restarts with
	/// trainLongPassBallFootballTakeDown, passing ids on unchanged.
	/// </summary>
	IEnumerator doLongPassBallGameFailedNow(int[] ids) {
		for (int i = 0; i < teamA.ballers.Length; i++) {
			Baller currentBaller = teamA.ballers[i];
            currentBaller.resetSkillDataCopy();
            currentBaller.resetHeBuffValue();
            currentBaller.resetSheBuffValue();
		}
		for (int i = 0; i < teamB.ballers.Length; i++) {
			Baller currentBaller = teamB.ballers[i];
            currentBaller.resetSkillDataCopy();
            currentBaller.resetHeBuffValue();
            currentBaller.resetSheBuffValue();
		}
		yield return new WaitForSeconds(1f);
		StartCoroutine(trainLongPassBallFootballTakeDown(ids));
	}

	void closeLongPassBallGame() {
		StartCoroutine(closeLongPassBallGameNow());
	}

	/// <summary>
	/// Same teardown as the down-pass close, and it runs entirely inside the StartCoroutine call.
	/// </summary>
	IEnumerator closeLongPassBallGameNow() {
		for (int i = 0; i < teamB.ballers.Length; i++) {
			Baller currentBaller = teamB.ballers[i];
			currentBaller.gameObject.SetActive(false);
		}
		for (int i = 0; i < refereeBaller.ballerLefts.Length; i++) {
			Baller currentBaller = refereeBaller.ballerLefts[i];
			currentBaller.gameObject.SetActive(false);
		}
		for (int i = 0; i < refereeBaller.ballerRights.Length; i++) {
			Baller currentBaller = refereeBaller.ballerRights[i];
			currentBaller.gameObject.SetActive(false);
		}
		selectedBaller.useAI = false;
		lastHoldingBaller = null;
		selectedBaller = null;
		for (int i = 0; i < teamA.ballers.Length; i++) {
			Baller currentBaller = teamA.ballers[i];
			if (currentBaller is GoalKeeper) {
				currentBaller.initHPValue();
			}
			removeSkillEffect(currentBaller.transform);
			currentBaller.data = null;
			currentBaller.gameObject.SetActive(false);
		}
		refereeBaller.gameObject.SetActive(false);
		football.setColliderEnabled(false);
		football.transform.parent = transform;
        yield return null;
	}

    /// <summary>
    /// Readable from outside; only this class can change it, through the private setter that writes
    /// hasEnterHalfTime_.
    /// </summary>
    public bool hasEnterHalfTime
    {
        get
        {
            return hasEnterHalfTime_;
        }
        private set
        {
            hasEnterHalfTime_ = value;
        }
    }

	/// <summary>
	/// Shows the skill effect under a baller's footsteps. It reuses a hidden clone if one exists,
	/// otherwise it instantiates the prefab there, keeping the prefab's local transform. It then
	/// records this baller in isShowSkill_ and lastSkillBaller_. A null baller or one with no
	/// footsteps is ignored and leaves the flags unchanged.
	/// </summary>
	void showSkillUnderRoot(Baller currentBaller) {
		if (currentBaller == null || currentBaller.footsteps == null) {
			return;
		}

		isShowSkill_ = true;
		lastSkillBaller_ = currentBaller;
		// Unity names an instantiated object "<prefab name>(Clone)", so this lookup finds the
		// object created below on any later call, and each baller keeps at most one clone.
		Transform t = currentBaller.footsteps.Find("SkillFX(Clone)");
		GameObject cloneObject = null;
		if (t != null) {
			cloneObject = t.gameObject;
		}
		if (cloneObject != null) {
			cloneObject.SetActive (true);
		} else {
			cloneObject = GameObject.Instantiate <GameObject> (ZalsaRexManager.loadAsset<GameObject>("Prefabs/Ballers/SkillFX"));
			cloneObject.transform.SetParent (currentBaller.footsteps, false);
		}

		// Recolors every ParticleSystem anywhere under footsteps, not only the skill effect, with
		// the first color in AIColorButton.Colors.
		ParticleSystem[] componentArray = currentBaller.footsteps.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem component in componentArray) {
			component.startColor = AIColorButton.Colors[0];
		}

	}

	/// <summary>
	/// Hides the effect without destroying it, so showSkillUnderRoot can reactivate it. The flags
	/// are cleared even when no clone is found, but not when the baller or its footsteps are null.
	/// </summary>
	void closeSkillUnderRoot(Baller currentBaller) {
		if (currentBaller == null || currentBaller.footsteps == null) {
			return;
		}

		isShowSkill_ = false;
		lastSkillBaller_ = null;
		Transform t = currentBaller.footsteps.Find("SkillFX(Clone)");
		GameObject cloneObject = null;
		if (t != null) {
			cloneObject = t.gameObject;
		}
		if (cloneObject != null) {
			cloneObject.SetActive (false);
		}
	}

	/// <summary>
	/// Switches the ball to kinematic flight. It zeroes flyDetal, calls football.setRigiboadyfalse,
	/// lifts kFootball to a height of at least 0.12 (for example y = 0.05 becomes 0.12, while y =
	/// 0.3 is left alone), starts it, and shows its mesh instead of the physics ball's.
	/// </summary>
	public void startKinetic() {
		flyDetal = 0f;
		football.setRigiboadyfalse ();
		if (kFootball.transform.position.y < 0.12f) {
			kFootball.transform.position = new Vector3(kFootball.transform.position.x, 0.12f, kFootball.transform.position.z);
		}
		kFootball.startKinetic ();
        footballMeshRenderer.enabled = false;
        kFootballMeshRenderer.enabled = true;
	}


	/// <summary>
	/// The reverse of startKinetic: stops kFootball and shows the physics ball's mesh again. Each
	/// drill reset calls this first.
	/// </summary>
	public void stopKinetic() {
        kFootball.stopKinetic();
        footballMeshRenderer.enabled = true;
        kFootballMeshRenderer.enabled = false;
	}

	/// <summary>
	/// Hides both meshes. The next startKinetic or stopKinetic shows one of them again.
	/// </summary>
	public void closeMeshRenderer() {
        footballMeshRenderer.enabled = false;
        kFootballMeshRenderer.enabled = false;
	}

	public bool isUseKinetic() {
		return kFootball.useKinetic;
	}
	public bool isKineticUpdate() {
		return kFootball.isUpdateExe;
	}
	public float getKineticElapsedtime() {
		return kFootball.timeElapsed;
	}

	public bool isFlying() {
		return kFootball.flying;
	}

	/// <summary>
	/// factor scales the launch velocity in resetBallToGroundExc. With the default 0.2, the ball is
	/// given a fifth of the computed velocity each frame.
	/// </summary>
	public void resetBallToGround(Baller currentBaller, float factor = 0.2f) {
		StartCoroutine(resetBallToGroundExc(currentBaller, factor));
	}

	/// <summary>
	/// Runs once per frame until the ball is attached to the baller's hand; attaching is the loop's
	/// only exit. Each pass kills tween 1000088, clears football.teamMate and then either attaches
	/// the ball or pushes it toward the baller's grip point.
	/// </summary>
	IEnumerator resetBallToGroundExc(Baller currentBaller, float factor) {
		startKinetic();
		Transform shotPoint = football.transform;
		while (true) {
			DGTweenUtility.Kill(1000088);
			football.teamMate = null;
			Vector3 destPoint = currentBaller.GetGripBallWorldPos();
			// The distance ignores height: only x, run through adjustTransformX, and z are
			// compared.
			float distance = Vector3.Distance(new Vector3(currentBaller.adjustTransformX(shotPoint.position.x), 0f, 
				shotPoint.position.z), new Vector3(currentBaller.adjustTransformX(destPoint.x), 0f, destPoint.z));
			// The ball is only attached when the baller is dribbling and the ball is less than
			// 3 units away. Otherwise it keeps flying toward the grip point.
			if (currentBaller.IsPlayingAnimationState("Channel_Dribble_Base_Ball")
				&& distance < 3f) {
                // Attach sequence: play BallSetOn on track 1, parent the ball to handRoot offset
                // 0.1 to the left, wait one frame so the animation can start, then clear track 1
                // and call BallGripSetOn.
                shotPoint.localPosition = new Vector3(0f, shotPoint.localPosition.y, 0f);
                shotPoint.gameObject.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "BallSetOn", false);
				shotPoint.parent = currentBaller.handRoot;
				shotPoint.localPosition = Vector3.zero - Vector3.right * 0.1f;
				yield return null;
                shotPoint.gameObject.GetComponent<SkeletonAnimation>().state.ClearTrack(1);
				currentBaller.BallGripSetOn();
				break;
			} else {
                destPoint = currentBaller.GetGripBallWorldPos();
                destPoint = new Vector3(currentBaller.adjustTransformX(destPoint.x), destPoint.y, destPoint.z);
                Vector3 toDest = destPoint - shotPoint.position;
                Vector3 levelShotPoint = shotPoint.position;
                levelShotPoint.y = destPoint.y;
                // levelShotPoint takes destPoint's height, so d = |levelShotPoint - destPoint| is
                // the horizontal gap, and extraAngle = 30 - 37*d/13. For example, d = 4 gives
                // about 18.6. Any d of about 10.54 or more gives 0, which sends the ball down the
                // straight-line branch below.
                float extraAngle = 30f - 37f * (levelShotPoint - destPoint).magnitude / 13f;
                if (extraAngle < 0f) {
                    extraAngle = 0f;
                }
                if (extraAngle > 0f) {
                    // For example, with |toDest| = 5, extraAngle = 11.5 and d = 4, this gives 5*11.5*30/10 =
                    // 172.5. The clamp then limits the total to 70 degrees.
                    float launchAngle = toDest.magnitude * extraAngle * 30F / (2.5f * (levelShotPoint - destPoint).magnitude);
                    // Adds the elevation of the direct line in degrees. For example, toDest.y = 1
                    // with |toDest| = 5 adds about 11.3 degrees before the 10 to 70 clamp.
                    launchAngle = 180f * Mathf.Atan2(toDest.y, toDest.magnitude) / Mathf.PI + launchAngle;
                    launchAngle = Mathf.Clamp(launchAngle, 10f, 70f);
                    Vector3 velocity = ZalsaRexManager.anglePassToVector(toDest, (int)Mathf.Round(launchAngle), shotPoint.position.y < destPoint.y, 0f).velocity;
                    // Estimated flight time is straight-line distance over launch speed. It is
                    // used only to draw the trajectory line; the computed velocity is recalculated
                    // on the next frame.
                    float time = toDest.magnitude / velocity.magnitude;
                    if (time > 0) {
                        football.trajectoryLine.DrawPath(shotPoint.position, destPoint, time);
                        shotPoint.GetComponent<Rigidbody>().velocity = velocity * factor;
                    } else {
                        football.trajectoryLine.DrawPath(shotPoint.position, destPoint, 0.1f);
                        // Moves the ball a fraction 0.9/distance of the way to the grip point,
                        // about 0.9 units per frame horizontally. For example, distance 3 gives t
                        // = 0.3. Vector3.Lerp clamps t to 1, so a gap under 0.9, or 0 (where t is
                        // infinite), snaps the ball onto the point.
                        shotPoint.position = Vector3.Lerp(shotPoint.position, destPoint, 0.9f / distance);
                    }
                } else {
                    football.trajectoryLine.DrawPath(shotPoint.position, destPoint, 0.1f);
                    shotPoint.position = Vector3.Lerp(shotPoint.position, destPoint, 0.9f / distance);
                }
			}
			yield return null;
		}
	}

	/// <summary>
	/// Loads both teams' data from GM.current.playerClub. For the first half it builds both teams
	/// facing opposite directions, computes dataValueMax, syncs each baller's data and refills HP,
	/// then kicks off for team A unless the appearance sequence is shown (in which case matchState
	/// becomes PreStart). The second half only kicks off for team B and rebuilds nothing. Lighting
	/// is applied in every case.
	/// </summary>
	public void StartGame(MatchTimeState matchTimeState)
	{
		teamAData = GM.current.playerClub.teamDataA;
		teamBData = GM.current.playerClub.teamDataB;
		timeState = matchTimeState;
		if (matchTimeState == MatchTimeState.FirstHalf) {
            if(GM.current.showAppearence) {
                matchState = MatchState.PreStart;
            }
			teamA.create ("TeamA", teamAData, DirectionOfAttack.FromLeftToRight);
			teamB.create ("TeamB", teamBData, DirectionOfAttack.FromRightToLeft);
            teamA.refreshTeamAData();
            
            // For each field, dataValueMax keeps the larger of the two teams' values. For example,
            // 80 and 92 give 92. The values are compared as objects with the default comparer, so
            // each field's two values must be of the same comparable type.
            dataValueMax = new CardValue();
            List<CardValue> dataMaxValueList = new List<CardValue>();
            dataMaxValueList.Add(teamA.dataValueMax);
            dataMaxValueList.Add(teamB.dataValueMax);
            string[] dataFieldList = dataValueMax.getFieldNames();
            for(int i=0;i<dataFieldList.Length;i++) {
                string fieldName = dataFieldList[i];
                object value = dataMaxValueList.Max((x) => x.getValue<object>(fieldName));
                dataValueMax.setValue(fieldName, value);
            }

			foreach (Baller ba in teamA.ballers) {
                ba.syncRealData();
                ba.initHPValue();
			}
			foreach (Baller ba in teamB.ballers) {
                ba.syncRealData();
                ba.initHPValue();
			}
            if(!GM.current.showAppearence) {
                StartCoroutine(kickOff(teamA));
            }
		} else if (matchTimeState == MatchTimeState.SecondHalf) {
			StartCoroutine(kickOff(teamB));
		}
        settingLight();
	}

    /// <summary>
    /// Starts a guided or training session without kicking off. TrainBaSaTime builds both teams and
    /// then hides every baller, leaving the drill resets to show the ones they need. BaSaTime and
    /// HuangMaTime modify the existing teams, show the referee, recompute dataValueMax, and show
    /// every baller with its AI reset. Any other state only applies lighting.
    /// </summary>
    public void GuideStartGame(MatchTimeState matchTimeState)
    {
        teamAData = GM.current.playerClub.teamDataA;
        teamBData = GM.current.playerClub.teamDataB;
        timeState = matchTimeState;
        if (matchTimeState == MatchTimeState.TrainBaSaTime) {
            teamA.create("TeamA", teamAData, DirectionOfAttack.FromLeftToRight);
            teamB.create("TeamB", teamBData, DirectionOfAttack.FromRightToLeft);
            teamA.refreshTeamAData();
            
            dataValueMax = new CardValue();
            List<CardValue> dataMaxValueList = new List<CardValue>();
            dataMaxValueList.Add(teamA.dataValueMax);
            dataMaxValueList.Add(teamB.dataValueMax);
            string[] dataFieldList = dataValueMax.getFieldNames();
            for(int i=0;i<dataFieldList.Length;i++) {
                string fieldName = dataFieldList[i];
                object value = dataMaxValueList.Max((x) => x.getValue<object>(fieldName));
                dataValueMax.setValue(fieldName, value);
            }

            foreach (Baller ba in teamA.ballers) {
                ba.syncRealData();
                ba.initHPValue();
                ba.gameObject.SetActive(false);
            }
            foreach (Baller ba in teamB.ballers) {
                ba.syncRealData();
                ba.initHPValue();
                ba.gameObject.SetActive(false);
            }
        } else if (matchTimeState == MatchTimeState.TrainHuangMaTime) {
            // Attack directions are set reversed and then the teamA and teamB references on
            // current are swapped. After the swap, the team held in teamA attacks from left to
            // right, and the two teams have traded slots.
            teamA.modify("TeamA", teamAData, DirectionOfAttack.FromRightToLeft);
            teamB.modify("TeamB", teamBData, DirectionOfAttack.FromLeftToRight);
            Team swapTeam = current.teamA;
            current.teamA = current.teamB;
            current.teamB = swapTeam;
        } else if (matchTimeState == MatchTimeState.BaSaTime) {
            if(GM.current.showAppearence) {
                matchState = MatchState.PreStart;
            }
            if (refereeBaller != null) {
                refereeBaller.gameObject.SetActive(true);
            }
            teamA.modify("TeamA", teamAData, DirectionOfAttack.FromLeftToRight);
            teamB.modify("TeamB", teamBData, DirectionOfAttack.FromRightToLeft);

            dataValueMax = new CardValue();
            List<CardValue> dataMaxValueList = new List<CardValue>();
            dataMaxValueList.Add(teamA.dataValueMax);
            dataMaxValueList.Add(teamB.dataValueMax);
            string[] dataFieldList = dataValueMax.getFieldNames();
            for(int i=0;i<dataFieldList.Length;i++) {
                string fieldName = dataFieldList[i];
                object value = dataMaxValueList.Max((x) => x.getValue<object>(fieldName));
                dataValueMax.setValue(fieldName, value);
            }
			foreach (Baller ba in teamA.ballers) {
                ba.syncRealData();
                ba.initHPValue();
                ba.gameObject.SetActive(true);
                ba.resetAI();
			}
			foreach (Baller ba in teamB.ballers) {
                ba.syncRealData();
                ba.initHPValue();
                ba.gameObject.SetActive(true);
                ba.resetAI();
            }
        } else if (matchTimeState == MatchTimeState.HuangMaTime) {
            if(GM.current.showAppearence) {
                matchState = MatchState.PreStart;
            }
            if (refereeBaller != null) {
                refereeBaller.gameObject.SetActive(true);
            }
            teamA.modify("TeamA", teamAData, DirectionOfAttack.FromLeftToRight);
            teamB.modify("TeamB", teamBData, DirectionOfAttack.FromRightToLeft);
            // Name labels are refreshed only in HuangMaTime, after the teams are modified, so they
            // show the updated team data.
            if (nameList_.Count > 0) {
                for (int i = 0; i < nameList_.Count; i++) {
                    nameList_[i].refreshName();
                }
            }

            dataValueMax = new CardValue();
            List<CardValue> dataMaxValueList = new List<CardValue>();
            dataMaxValueList.Add(teamA.dataValueMax);
            dataMaxValueList.Add(teamB.dataValueMax);
            string[] dataFieldList = dataValueMax.getFieldNames();
            for(int i=0;i<dataFieldList.Length;i++) {
                string fieldName = dataFieldList[i];
                object value = dataMaxValueList.Max((x) => x.getValue<object>(fieldName));
                dataValueMax.setValue(fieldName, value);
            }

			foreach (Baller ba in teamA.ballers) {
                ba.syncRealData();
                ba.initHPValue();
                ba.gameObject.SetActive(true);
                ba.resetAI();
			}
			foreach (Baller ba in teamB.ballers) {
                ba.syncRealData();
                ba.initHPValue();
                ba.gameObject.SetActive(true);
                ba.resetAI();
            }
        }
        // Lighting is applied for every matchTimeState, including ones no branch handles.
        settingLight();
    }
}
