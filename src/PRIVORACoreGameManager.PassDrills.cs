/*
 * Runs the long-pass training drill and the match start-up for the core game manager. The drill
 * runs as coroutines timed by Time.deltaTime. They hold the ball beside one baller each frame,
 * launch it toward an opponent and silence the playlist music around a whistle, then hand
 * possession back and restore the music. A failure path plays a referee animation and swaps
 * ballers in, and a close path resets the layout and returns the match to PreStart. startKinetic
 * and stopKinetic switch between the physics ball and the kinetic ball and record renderer states
 * for resumeMeshRenderer. StartGame and GuideStartGame build or modify both teams, merge their
 * per-field maxima into dataValueMax and sync every baller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Rendering;
using IFix.Core;

public partial class PRIVORACoreGameManager : MonoBehaviour,IDFCFixedUpdateDispatcher
{
	/// <summary>
	/// Other classes can only read this flag; only code inside this class can change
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
	/// Coroutine in four timed phases: 3 s holding the ball, 2 s with both teams moving and the
	/// carrier released at the 1.5 s mark, 1.3 s of teamA movement, then 0.8 s of waiting before
	/// control returns. Unlike startLongPassBallNow, it also clears a grounded ball's velocity,
	/// pins the held ball at z -7.5 and adds spin every frame.
	/// </summary>
	private IEnumerator closeDownPassCenterGameNow()
	{
		// Counts down by frame deltas, so the loop ends on the first frame the total passes 3 s
		// and time can end slightly below zero.
		float time = 3f;
		PRIVORATeam team = teamA;
		PRIVORABaller baller = team.ballers[8];
		PRIVORABaller baller2 = team.ballers[1];
		while (time > 0f)
		{
			// Clearing a grounded ball's velocity stops it rolling away from the position set just
			// below.
			if (football.isGrounded)
			{
				football.rgidbodyVelocity = Vector3.zero;
			}
			// Normalizing keeps the ball exactly 1 unit from baller2, pointing from the ball
			// toward baller, whatever the distance. If the ball and baller coincide, the direction
			// is zero and the ball sits on baller2.
			Vector3 ballPosition = baller2.transform.position + (baller.transform.position - football.position).normalized * 1f;
			// Overrides depth so the held ball stays at z -7.5 whatever the ballers' z.
			ballPosition.z = -7.5f;
			football.position = ballPosition;
			// Velocity is 5.5 times the remaining offset rather than a fixed speed, so it shrinks
			// as the gap closes; an offset of 2 units gives speed 11.
			football.setTempVelocity((baller.transform.position - football.position) * 5.5f, 0f, 0f);
			football.addSpin(football.timeElapsed);
			yield return null;
			time -= Time.deltaTime;
		}
		// The launch toward teamB baller 7 also scales with distance, at 5.4 times the offset: a
		// target 10 units away gives speed 54.
		football.setTempPredictVelocity((teamB.ballers[7].transform.position - football.position) * 5.4f, 0f, 0.2f);
		// Time is zero or just below here, so the logged figure reads about 7.2.
		HFDebug.Log("Pass ball time:" + (7.2f - time));
		time = 2f;
		bool isBallerPassed = false;
		// The current music volume and ducking settings are saved so they can be put back after
		// the reception below; until then the whistle plays over muted music.
		double volume = MasterAudio.PlaylistController.MusicVolume;
		bool duckingEnabled = MasterAudio.PlaylistController.MusicDucking;
		float fadeduration = MasterAudio.PlaylistController.MusicDuckingFadeTime;
		float duckingPercentage = MasterAudio.PlaylistController.MusicDuckingAmount;
		MasterAudio.PlaylistController.MusicDuckingEnabled = false;
		// With fade time 0, the volume drop to 0 takes effect without a fade.
		MasterAudio.PlaylistController.MusicFadeTime = 0f;
		MasterAudio.PlaylistController.MusicVolume = 0.0;
		PRIVORAAudioManager.PlayAudio("SE_Whistle");
		while (time > 0f)
		{
			teamA.updateBallersPosition();
			teamB.updateBallersPosition();
			if (football.isGrounded)
			{
				football.rgidbodyVelocity = Vector3.zero;
			}
			// The ball is re-pinned every frame only until the carrier is released; after that it
			// keeps whatever velocity it has.
			if (!isBallerPassed)
			{
				Vector3 position = baller2.transform.position + (baller.transform.position - football.position).normalized * 1f;
				position.z = -7.5f;
				football.position = position;
				football.setTempVelocity((baller.transform.position - football.position) * 5.5f, 0f, 0f);
			}
			football.addSpin(football.timeElapsed);
			yield return null;
			// This is checked after the yield, so the release happens on the first frame with 1.5
			// s or less left, about 0.5 s into the 2 s phase. The flag makes it happen once.
			if (!isBallerPassed && time <= 1.5f)
			{
				// Because the direction is normalized, baller2 runs toward teamA baller 8 at a
				// fixed speed of 25 whatever the distance.
				baller2.setTempVelocity((team.ballers[8].transform.position - baller2.transform.position).normalized * 25f, 0f, 0.2f);
				isBallerPassed = true;
			}
			time -= Time.deltaTime;
		}
		// The camera, the timer panel's position and the timer restart only after the 2 s phase
		// has fully run.
		switchCameras.openCameraNow();
		PRIVORAGameUI.current.timePanel.transform.position = PRIVORAGameUI.current.timePanel.originPosition;
		PRIVORAGameUI.current.timePanel.startTimer();
		HFDebug.Log("Player time:" + (9.2f - time));
		time = 1.3f;
		while (time > 0f)
		{
			team.updateBallersPosition();
			team.updateBallersPosition();
			football.addSpin(football.timeElapsed);
			yield return null;
			time -= Time.deltaTime;
		}
		HFDebug.Log("Slowdown time:" + (10.5f - time));
		time = 0.8f;
		teamA.ballers[1].OnBallerReceived(teamA.ballers[8], 5f, 23f);
		// The saved music settings go back only when the coroutine reaches this point, after the
		// reception call.
		MasterAudio.PlaylistController.MusicDuckingEnabled = duckingEnabled;
		MasterAudio.PlaylistController.MusicDuckingFadeTime = fadeduration;
		MasterAudio.PlaylistController.MusicFadeTime = fadeduration;
		MasterAudio.PlaylistController.MusicDuckingAmount = duckingPercentage;
		MasterAudio.PlaylistController.MusicVolume = volume;
		teamA.ballers[8].gameObject.SetActive(false);
		while (time > 0f)
		{
			football.addSpin(football.timeElapsed);
			yield return null;
			time -= Time.deltaTime;
		}
		// Input and the ball's collider return only after the 0.8 s wait, so nothing can be played
		// before the sequence ends.
		joystickButtons.resumeNormal();
		football.setColliderEnabled(true);
		HFDebug.Log("Waitting time:" + (11.3f - time));
		lastHoldingBaller = teamA.ballers[1];
		selectedBaller = teamA.ballers[1];
		lastShootBaller = teamA.ballers[8];
	}

	/// <summary>
	/// Each call starts an independent coroutine on this component, so two calls run two sequences
	/// side by side.
	/// </summary>
	public void startLongPassBallGame()
	{
		StartCoroutine(startLongPassBallNow());
	}

	/// <summary>
	/// Same 3, 2, 1.3 and 0.8 s phases as closeDownPassCenterGameNow, but with no grounded-velocity
	/// clearing, no depth pinning and no spin. Input and the collider are restored after the holder
	/// fields are set.
	/// </summary>
	private IEnumerator startLongPassBallNow()
	{
		float time = 3f;
		PRIVORATeam team = teamA;
		PRIVORABaller baller = team.ballers[8];
		PRIVORABaller baller2 = team.ballers[1];
		while (time > 0f)
		{
			// With no z override, the held ball takes baller2's depth plus the 1-unit offset.
			football.position = baller2.transform.position + (baller.transform.position - football.position).normalized * 1f;
			football.setTempVelocity((baller.transform.position - football.position) * 5.5f, 0f, 0f);
			yield return null;
			time -= Time.deltaTime;
		}
		football.setTempPredictVelocity((teamB.ballers[7].transform.position - football.position) * 5.4f, 0f, 0.2f);
		HFDebug.Log("Pass ball time:" + (7.2f - time));
		time = 2f;
		bool isBallerPassed = false;
		double volume = MasterAudio.PlaylistController.MusicVolume;
		bool duckingEnabled = MasterAudio.PlaylistController.MusicDucking;
		float fadeduration = MasterAudio.PlaylistController.MusicDuckingFadeTime;
		float duckingPercentage = MasterAudio.PlaylistController.MusicDuckingAmount;
		MasterAudio.PlaylistController.MusicDuckingEnabled = false;
		MasterAudio.PlaylistController.MusicFadeTime = 0f;
		MasterAudio.PlaylistController.MusicVolume = 0.0;
		PRIVORAAudioManager.PlayAudio("SE_Whistle");
		while (time > 0f)
		{
			teamA.updateBallersPosition();
			teamB.updateBallersPosition();
			if (!isBallerPassed)
			{
				football.position = baller2.transform.position + (baller.transform.position - football.position).normalized * 1f;
				football.setTempVelocity((baller.transform.position - football.position) * 5.5f, 0f, 0f);
			}
			yield return null;
			// The release happens once, as in the other drill, on the first frame with 1.5 s or
			// less left.
			if (!isBallerPassed && time <= 1.5f)
			{
				baller2.setTempVelocity((team.ballers[8].transform.position - baller2.transform.position).normalized * 25f, 0f, 0.2f);
				isBallerPassed = true;
			}
			time -= Time.deltaTime;
		}
		switchCameras.openCameraNow();
		PRIVORAGameUI.current.timePanel.transform.position = PRIVORAGameUI.current.timePanel.originPosition;
		PRIVORAGameUI.current.timePanel.startTimer();
		HFDebug.Log("Player time:" + (9.2f - time));
		time = 1.3f;
		while (time > 0f)
		{
			team.updateBallersPosition();
			team.updateBallersPosition();
			yield return null;
			time -= Time.deltaTime;
		}
		HFDebug.Log("Slowdown time:" + (10.5f - time));
		time = 0.8f;
		teamA.ballers[1].OnBallerReceived(teamA.ballers[8], 5f, 23f);
		MasterAudio.PlaylistController.MusicDuckingEnabled = duckingEnabled;
		MasterAudio.PlaylistController.MusicDuckingFadeTime = fadeduration;
		MasterAudio.PlaylistController.MusicFadeTime = fadeduration;
		MasterAudio.PlaylistController.MusicDuckingAmount = duckingPercentage;
		MasterAudio.PlaylistController.MusicVolume = volume;
		teamA.ballers[8].gameObject.SetActive(false);
		while (time > 0f)
		{
			yield return null;
			time -= Time.deltaTime;
		}
		HFDebug.Log("Waitting time:" + (11.3f - time));
		lastHoldingBaller = teamA.ballers[1];
		selectedBaller = teamA.ballers[1];
		lastShootBaller = teamA.ballers[8];
		joystickButtons.resumeNormal();
		football.setColliderEnabled(true);
	}

	/// <summary>
	/// Restores the drill's start layout. The kinetic ball is stopped and the ball is placed at (0,
	/// 0.11, -21). TeamA ballers 1 and 10 face +z at z -21 and -4, teamB ballers 7 and 0 are turned
	/// 180 degrees at z 1 and 50, and the referee is hidden. The collider is enabled first and
	/// disabled again once baller 1 is the holder and selection.
	/// </summary>
	private void resetLongPassBallGame()
	{
		football.setColliderEnabled(true);
		stopKinetic();
		football.transform.position = new Vector3(0f, 0.11f, -21f);
		if (refereeBaller != null)
		{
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
		teamB.ballers[0].resetTempVelocity(0f, 0f);
		teamB.ballers[7].transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		teamB.ballers[7].transform.position = new Vector3(0f, 0f, 1f);
		teamB.ballers[0].transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		teamB.ballers[0].transform.position = new Vector3(0f, 0f, 50f);
		// Camera correction is skipped when no camera switcher is assigned; everything above still
		// runs.
		if (switchCameras != null)
		{
			switchCameras.correctCurrentCamera();
		}
	}

	/// <summary>
	/// ids is read by position: [0] the teamB baller the referee stands at and who is hidden, [1]
	/// the teamB baller shown instead, [2] the teamA baller who gets the ball and [3] the teamA
	/// baller hidden. Fewer than four entries, or an index outside a team, throws partway through
	/// the coroutine.
	/// </summary>
	private void doLongPassBallGameFailed(int[] ids)
	{
		StartCoroutine(doLongPassBallGameFailedNow(ids));
	}

	/// <summary>
	/// Lifts the ball off the ground, passes it to teamA baller ids[2] with the collider off and
	/// waits for the referee animation. It then rebuilds the lineup around ids and makes ids[2] the
	/// holder before turning the collider back on.
	/// </summary>
	private IEnumerator doLongPassBallGameFailedNow(int[] ids)
	{
		if (joystickButtons != null)
		{
			joystickButtons.trainClose();
		}
		teamB.ballers[7].backState = null;
		teamA.ballers[1].backState = null;
		football.setColliderEnabled(true);
		float timeOut = 0f;
		// While the ball uses its rigidbody, a grounded ball gets a 1 unit/s upward velocity
		// change each frame. The loop quits after 1 s regardless, and is skipped entirely if the
		// ball is not using its rigidbody.
		while (football.isRigidbody)
		{
			timeOut += Time.deltaTime;
			if (football.isGrounded)
			{
				football.rgidbodyVelocity = Vector3.zero;
				football.setRigiboadytrue();
				football.rgidbody.AddForce(new Vector3(0f, 1f, 0f), ForceMode.VelocityChange);
			}
			if (timeOut > 1f)
			{
				break;
			}
			yield return null;
		}
		// The pass below runs only on the first frame the ball is off the ground.
		while (football.isGrounded)
		{
			yield return null;
		}
		football.setColliderEnabled(false);
		// The direction is normalized, so the pass travels at 25 whatever the distance, with the
		// collider off during the flight.
		football.setTempPredictVelocity((teamA.ballers[ids[2]].transform.position - football.position).normalized * 25f, 0f, 0.2f);
		teamB.ballers[7].transform.position = new Vector3(0f, 0f, 20f);
		teamB.ballers[0].transform.position = new Vector3(0f, 0f, 40f);
		// The referee is created once and then reused, so its position, facing and state 7 are set
		// only on the first failure.
		if (refereeBaller == null)
		{
			refereeBaller = UnityEngine.Object.Instantiate(PRIVORAGameManager.loadAsset<PRIVORARefereeBaller>("EquipmentCache/PRIVORACoreGame/PRIVORARefereeBaller"));
			refereeBaller.transform.position = teamB.ballers[ids[0]].transform.position;
			// Faces 1 unit along +x when teamA attacks left to right, otherwise along -x.
			refereeBaller.TurnToAtOnce(teamB.ballers[ids[0]].transform.position + ((teamA.directionOfAttack == PRIVORADirectionOfAttack.FromLeftToRight) ? Vector3.right : (-Vector3.right)).normalized);
			refereeBaller.setAnimState(7);
		}
		refereeBaller.gameObject.SetActive(true);
		// Polls each frame until the referee's channel0 has passed 90% of state 7 (when baller
		// ids[2] has heroShape 1) or of state 6 (otherwise).
		while (true)
		{
			if (teamA.ballers[ids[2]].data.heroShape == 1)
			{
				if (refereeBaller.channel0.State == 7 && refereeBaller.channel0.normalizedTime >= 0.9f)
				{
					break;
				}
			}
			else if (refereeBaller.channel0.State == 6 && refereeBaller.channel0.normalizedTime >= 0.9f)
			{
				break;
			}
			yield return null;
		}
		// Lineup swap after the referee: teamB ids[0], 5, 8 and 9 are hidden and ids[1] is shown;
		// teamA ids[3] is hidden while ids[2] and 10 are shown.
		teamB.ballers[ids[0]].gameObject.SetActive(false);
		teamB.ballers[ids[1]].gameObject.SetActive(true);
		teamB.ballers[5].gameObject.SetActive(false);
		teamB.ballers[8].gameObject.SetActive(false);
		teamB.ballers[9].gameObject.SetActive(false);
		teamA.ballers[ids[3]].gameObject.SetActive(false);
		teamA.ballers[ids[2]].gameObject.SetActive(true);
		teamA.ballers[10].gameObject.SetActive(true);
		teamB.ballers[ids[0]].transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		teamB.ballers[ids[0]].transform.position = new Vector3(0f, 0f, 20f);
		teamB.ballers[ids[1]].transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		teamB.ballers[ids[1]].transform.position = new Vector3(0f, 0f, 40f);
		// The teamA positions z -21 and -4 match those used by resetLongPassBallGame for ballers 1
		// and 10.
		teamA.ballers[ids[3]].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		teamA.ballers[ids[3]].transform.position = new Vector3(0f, 0f, -21f);
		teamA.ballers[ids[2]].transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		teamA.ballers[ids[2]].transform.position = new Vector3(0f, 0f, -4f);
		teamB.ballers[ids[0]].setTempVelocity(Vector3.zero, 0f, 0f);
		teamB.ballers[ids[1]].resetTempVelocity();
		teamA.ballers[ids[2]].setTempVelocity(Vector3.zero, 0f, 0f);
		teamA.ballers[ids[3]].resetTempVelocity();
		lastHoldingBaller = teamA.ballers[ids[2]];
		selectedBaller = teamA.ballers[ids[2]];
		refereeBaller.gameObject.SetActive(false);
		if (switchCameras != null)
		{
			switchCameras.correctCurrentCamera();
		}
		HFDebug.Log("timeOut:" + timeOut);
		football.setColliderEnabled(true);
	}

	private void closeLongPassBallGame()
	{
		StartCoroutine(closeLongPassBallGameNow());
	}

	/// <summary>
	/// Waits 3 s, clearing a grounded ball's velocity each frame, then resets the layout, closes
	/// the camera, returns matchState to PreStart and shows a localized tip. The holders are set to
	/// teamA baller 9 first, but resetLongPassBallGame then makes baller 1 the last holder, so only
	/// lastShootBaller stays at 9.
	/// </summary>
	private IEnumerator closeLongPassBallGameNow()
	{
		float time = 3f;
		PRIVORATeam team = teamA;
		PRIVORABaller baller = team.ballers[8];
		while (time > 0f)
		{
			if (football.isGrounded)
			{
				football.rgidbodyVelocity = Vector3.zero;
			}
			// Time is decremented before the yield here, unlike in the other loops; the wait still
			// lasts about 3 s.
			time -= Time.deltaTime;
			yield return null;
		}
		lastHoldingBaller = teamA.ballers[9];
		lastShootBaller = teamA.ballers[9];
		resetLongPassBallGame();
		switchCameras.closeCameraNow();
		matchState = PRIVORAMatchState.PreStart;
		CMM.current.ui.showSingletonMessage(l.localize("TIP_CLOSE_LOONGPASS_GAME"));
	}

	/// <summary>
	/// Switches to the kinetic ball: the physics ball's rigidbody is turned off, flyDetal restarts
	/// at 0, and only the kinetic ball is rendered. Both renderer states are copied into the saved
	/// flags that resumeMeshRenderer reads.
	/// </summary>
	public void startKinetic()
	{
		flyDetal = 0f;
		football.setRigiboadyfalse();
		// Raises the kinetic ball to at least y 0.12 and keeps x and z. At y 0.05 it moves to
		// 0.12; at y 0.2 it stays put.
		if (kFootball.transform.position.y < 0.12f)
			kFootball.transform.position = new Vector3(kFootball.transform.position.x, 0.12f, kFootball.transform.position.z);
		kFootball.startKinetic();
		footballMeshRenderer.enabled = false;
		kFootballMeshRenderer.enabled = true;
		footballMeshRendererEnabled = footballMeshRenderer.enabled;
		kFootballMeshRendererEnabled = kFootballMeshRenderer.enabled;
	}

	/// <summary>
	/// Mirror of startKinetic: only the physics ball is shown, and the saved flags are updated to
	/// match.
	/// </summary>
	public void stopKinetic()
	{
		kFootball.stopKinetic();
		footballMeshRenderer.enabled = true;
		kFootballMeshRenderer.enabled = false;
		footballMeshRendererEnabled = footballMeshRenderer.enabled;
		kFootballMeshRendererEnabled = kFootballMeshRenderer.enabled;
	}

	/// <summary>
	/// Hides both balls without touching the saved flags, so resumeMeshRenderer can bring back
	/// whichever one was visible.
	/// </summary>
	public void closeMeshRenderer()
	{
		footballMeshRenderer.enabled = false;
		kFootballMeshRenderer.enabled = false;
	}

	public void resumeMeshRenderer()
	{
		// Restores only when both renderers are off, so a renderer switched on in the meantime is
		// not overridden. After startKinetic and then closeMeshRenderer, only the kinetic ball
		// reappears.
		if (!footballMeshRenderer.enabled && !kFootballMeshRenderer.enabled)
		{
			footballMeshRenderer.enabled = footballMeshRendererEnabled;
			kFootballMeshRenderer.enabled = kFootballMeshRendererEnabled;
		}
	}

	/// <summary>
	/// This and the next three methods read the kinetic ball's state directly.
	/// </summary>
	public bool isUseKinetic()
	{
		return kFootball.useKinetic;
	}

	public bool isKineticUpdate()
	{
		return kFootball.isUpdateExe;
	}

	public float getKineticElapsedtime()
	{
		return kFootball.timeElapsed;
	}

	public bool isFlying()
	{
		return kFootball.flying;
	}

	/// <summary>
	/// The pass speed is factor × 10, so the default 0.2 sends the ball at 2 units/s toward
	/// currentBaller.
	/// </summary>
	public void resetBallToGround(PRIVORABaller currentBaller, float factor = 0.2f)
	{
		StartCoroutine(resetBallToGroundExc(currentBaller, factor));
	}

	/// <summary>
	/// Uses the same lift-off steps as the failure sequence, but the first loop also ends when
	/// teamA baller 0 is null. The ball then goes to currentBaller with its collider off, and
	/// reSetFootColliderEnabled turns the collider back on once it lands.
	/// </summary>
	private IEnumerator resetBallToGroundExc(PRIVORABaller currentBaller, float factor)
	{
		float timeOut = 0f;
		while (football.isRigidbody && teamA.ballers[0] != null)
		{
			timeOut += Time.deltaTime;
			if (football.isGrounded)
			{
				football.rgidbodyVelocity = Vector3.zero;
				football.setRigiboadytrue();
				football.rgidbody.AddForce(new Vector3(0f, 1f, 0f), ForceMode.VelocityChange);
			}
			if (timeOut > 1f)
			{
				break;
			}
			yield return null;
		}
		while (football.isGrounded)
		{
			yield return null;
		}
		football.setColliderEnabled(false);
		// currentBaller becomes both last holder and last shooter before the ball is sent.
		lastHoldingBaller = currentBaller;
		lastShootBaller = currentBaller;
		football.setTempPredictVelocity((currentBaller.transform.position - football.position).normalized * factor * 10f, 0f, 0.2f);
		StartCoroutine(reSetFootColliderEnabled());
	}

	/// <summary>
	/// Turns the ball's collider back on once a ball sent off with it turned off is back on the
	/// ground, so ballers can take it again.
	/// </summary>
	private IEnumerator reSetFootColliderEnabled()
	{
		while (!football.isGrounded)
		{
			yield return null;
		}
		football.setColliderEnabled(true);
	}

	/// <summary>
	/// First half: creates both teams with teamA attacking left to right, builds dataValueMax,
	/// syncs data and HP for every baller and sets up fetter skills. It then kicks off with teamA
	/// unless showAppearence is on, in which case matchState becomes PreStart and no kick-off
	/// starts here. Second half only kicks off with teamB.
	/// </summary>
	public void StartGame(PRIVORAMatchTimeState matchTimeState)
	{
		teamAData = DFCGM.current.PRIVORAPlayerClub.teamDataA;
		teamBData = DFCGM.current.PRIVORAPlayerClub.teamDataB;
		timeState = matchTimeState;
		if (matchTimeState == PRIVORAMatchTimeState.FirstHalf)
		{
			if (DFCGM.current.showAppearence)
			{
				matchState = PRIVORAMatchState.PreStart;
			}
			teamA.create("PRIVORATeamA", teamAData, PRIVORADirectionOfAttack.FromLeftToRight);
			teamB.create("PRIVORATeamB", teamBData, PRIVORADirectionOfAttack.FromRightToLeft);
			// dataValueMax takes, field by field, the larger of the two teams' values; a field
			// worth 80 for teamA and 95 for teamB becomes 95.
			dataValueMax = new PRIVORACardValue();
			List<PRIVORACardValue> list = new List<PRIVORACardValue>();
			list.Add(teamA.dataValueMax);
			list.Add(teamB.dataValueMax);
			string[] fieldNames = dataValueMax.getFieldNames();
			foreach (string fieldName in fieldNames)
			{
				string name = fieldName;
				// Max compares boxed values with the default comparer for object, so each field's
				// values must be mutually comparable.
				object value = list.Max((PRIVORACardValue a) => a.getValue<object>(name));
				dataValueMax.setValue(name, value);
			}
			PRIVORABaller[] teamBallers = teamA.ballers;
			foreach (PRIVORABaller baller in teamBallers)
			{
				// Data is synced before HP is initialised, for each baller.
				baller.syncRealData();
				baller.initHPValue();
			}
			teamBallers = teamB.ballers;
			foreach (PRIVORABaller baller in teamBallers)
			{
				baller.syncRealData();
				baller.initHPValue();
			}
			teamA.initFetterSkill();
			teamB.initFetterSkill();
			if (!DFCGM.current.showAppearence)
            {
				StartCoroutine(kickOff(teamA));
            }
        }
        else if (matchTimeState == PRIVORAMatchTimeState.SecondHalf)
		{
			StartCoroutine(kickOff(teamB));
		}
		// Lighting and the fetter board load run for either half and also for any other state
		// passed in.
		settingLight();
		fetterMatchBoard.loadTeamA(teamA.data.matchAttrs);
		fetterMatchBoard.loadTeamB(teamB.data.matchAttrs);
	}

	/// <summary>
	/// TrainBaSaTime creates both teams and hides every baller. TrainHuangMaTime modifies both
	/// teams with reversed directions and swaps the references. BaSaTime and HuangMaTime modify the
	/// teams in normal directions, show the referee if it exists, rebuild dataValueMax, and show
	/// and reset the AI of every baller. Other states return after storing team data and timeState.
	/// </summary>
	public void GuideStartGame(PRIVORAMatchTimeState matchTimeState)
	{
		teamAData = DFCGM.current.PRIVORAPlayerClub.teamDataA;
		teamBData = DFCGM.current.PRIVORAPlayerClub.teamDataB;
		timeState = matchTimeState;
		if (matchTimeState == PRIVORAMatchTimeState.TrainBaSaTime)
		{
			teamA.create("PRIVORATeamA", teamAData, PRIVORADirectionOfAttack.FromLeftToRight);
			teamB.create("PRIVORATeamB", teamBData, PRIVORADirectionOfAttack.FromRightToLeft);
			dataValueMax = new PRIVORACardValue();
			List<PRIVORACardValue> list = new List<PRIVORACardValue>();
			list.Add(teamA.dataValueMax);
			list.Add(teamB.dataValueMax);
			string[] fieldNames = dataValueMax.getFieldNames();
			foreach (string fieldName in fieldNames)
			{
				string name = fieldName;
				object value = list.Max((PRIVORACardValue a) => a.getValue<object>(name));
				dataValueMax.setValue(name, value);
			}
			PRIVORABaller[] teamBallers = teamA.ballers;
			foreach (PRIVORABaller baller in teamBallers)
			{
				baller.syncRealData();
				baller.initHPValue();
				baller.gameObject.SetActive(false);
			}
			teamBallers = teamB.ballers;
			foreach (PRIVORABaller baller in teamBallers)
			{
				baller.syncRealData();
				baller.initHPValue();
				baller.gameObject.SetActive(false);
			}
		}
		else if (matchTimeState == PRIVORAMatchTimeState.TrainHuangMaTime)
		{
			// The attack directions are reversed and then the teamA/teamB references are swapped.
			// From here on, teamA points to the object created as PRIVORATeamB.
			teamA.modify("PRIVORATeamA", teamAData, PRIVORADirectionOfAttack.FromRightToLeft);
			teamB.modify("PRIVORATeamB", teamBData, PRIVORADirectionOfAttack.FromLeftToRight);
			// The swap goes through the static current instance, not through this object's own
			// fields.
			PRIVORATeam oldTeamA = PRIVORACoreGameManager.current.teamA;
			PRIVORACoreGameManager.current.teamA = PRIVORACoreGameManager.current.teamB;
			PRIVORACoreGameManager.current.teamB = oldTeamA;
		}
		else if (matchTimeState == PRIVORAMatchTimeState.BaSaTime)
		{
			if (DFCGM.current.showAppearence)
			{
				matchState = PRIVORAMatchState.PreStart;
			}
			if (refereeBaller != null)
			{
				refereeBaller.gameObject.SetActive(true);
			}
			teamA.modify("PRIVORATeamA", teamAData, PRIVORADirectionOfAttack.FromLeftToRight);
			teamB.modify("PRIVORATeamB", teamBData, PRIVORADirectionOfAttack.FromRightToLeft);
			dataValueMax = new PRIVORACardValue();
			List<PRIVORACardValue> list = new List<PRIVORACardValue>();
			list.Add(teamA.dataValueMax);
			list.Add(teamB.dataValueMax);
			string[] fieldNames = dataValueMax.getFieldNames();
			foreach (string fieldName in fieldNames)
			{
				string name2 = fieldName;
				object value = list.Max((PRIVORACardValue a) => a.getValue<object>(name2));
				dataValueMax.setValue(name2, value);
			}
			foreach (PRIVORABaller baller in teamA.ballers)
			{
				baller.syncRealData();
				baller.initHPValue();
				baller.gameObject.SetActive(true);
				baller.resetAI();
			}
			PRIVORABaller[] teamBallers = teamB.ballers;
			foreach (PRIVORABaller baller in teamBallers)
			{
				baller.syncRealData();
				baller.initHPValue();
				baller.gameObject.SetActive(true);
				baller.resetAI();
			}
		}
		else
		{
			if (matchTimeState != PRIVORAMatchTimeState.HuangMaTime)
			{
				return;
			}
			if (DFCGM.current.showAppearence)
			{
				matchState = PRIVORAMatchState.PreStart;
			}
			if (refereeBaller != null)
			{
				refereeBaller.gameObject.SetActive(true);
			}
			teamA.modify("PRIVORATeamA", teamAData, PRIVORADirectionOfAttack.FromLeftToRight);
			teamB.modify("PRIVORATeamB", teamBData, PRIVORADirectionOfAttack.FromRightToLeft);
			// Among the guided states, only HuangMaTime refreshes the entries in nameList_.
			if(nameList_.Count>0)
            {
                for(int i=0;i<nameList_.Count;i++)
                {
					nameList_[i].refreshName();
				}
            }
			dataValueMax = new PRIVORACardValue();
			List<PRIVORACardValue> list = new List<PRIVORACardValue>();
			list.Add(teamA.dataValueMax);
			list.Add(teamB.dataValueMax);
			string[] fieldNames = dataValueMax.getFieldNames();
			foreach (string fieldName in fieldNames)
			{
				string name3 = fieldName;
				object value = list.Max((PRIVORACardValue a) => a.getValue<object>(name3));
				dataValueMax.setValue(name3, value);
			}
			foreach (PRIVORABaller baller in teamA.ballers)
			{
				baller.syncRealData();
				baller.initHPValue();
				baller.gameObject.SetActive(true);
				baller.resetAI();
			}
			PRIVORABaller[] teamBallers = teamB.ballers;
			foreach (PRIVORABaller baller in teamBallers)
			{
				baller.syncRealData();
				baller.initHPValue();
				baller.gameObject.SetActive(true);
				baller.resetAI();
			}
		}
	}

	/// <summary>
	/// Both overloads put the two teams back in position before kick-off; this one always kicks off
	/// with teamA.
	/// </summary>
	[IDTag(0)]
	public void resetBallerPos()
    {
		teamA.resetBallersPosition();
		teamB.resetBallersPosition();
		StartCoroutine(kickOff(teamA));
    }

	[IDTag(1)]
	public void resetBallerPos(PRIVORATeam kickOffTeam)
    {
		teamA.resetBallersPosition();
		teamB.resetBallersPosition();
		StartCoroutine(kickOff(kickOffTeam));
	}

	/// <summary>
	/// Reuses the effect under the baller's footsteps if one exists, otherwise creates it there at
	/// local origin. It then recolours every active particle system under footsteps to
	/// DFCAIColorButton.Colors[0]. A null baller or footsteps returns before isShowSkill_ and
	/// lastSkillBaller_ are set.
	/// </summary>
	private void showSkillUnderRoot(PRIVORABaller currentBaller)
	{
		if (currentBaller == null || currentBaller.footsteps == null)
		{
			return;
		}
		isShowSkill_ = true;
		lastSkillBaller_ = currentBaller;
		// Unity names instantiated objects with a "(Clone)" suffix, so this finds an effect
		// created by an earlier call.
		Transform skillFxTransform = currentBaller.footsteps.Find("PRIVORASkillFX(Clone)");
		GameObject skillFx = null;
		if (skillFxTransform != null)
		{
			skillFx = skillFxTransform.gameObject;
		}
		if (skillFx != null)
		{
			skillFx.SetActive(true);
		}
		else
		{
			skillFx = UnityEngine.Object.Instantiate(PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORACoreGame/PRIVORASkillFX"));
			skillFx.transform.SetParent(currentBaller.footsteps, false);
			skillFx.transform.localPosition = Vector3.zero;
		}
		ParticleSystem[] particleSystems = currentBaller.footsteps.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem particles in particleSystems)
		{
			particles.startColor = DFCAIColorButton.Colors[0];
		}
	}

	/// <summary>
	/// Only hides the effect, which stays under footsteps for reuse. A null baller or footsteps
	/// returns before the flags are cleared.
	/// </summary>
	private void closeSkillUnderRoot(PRIVORABaller currentBaller)
	{
		if (currentBaller == null || currentBaller.footsteps == null)
		{
			return;
		}
		isShowSkill_ = false;
		lastSkillBaller_ = null;
		Transform skillFxTransform = currentBaller.footsteps.Find("PRIVORASkillFX(Clone)");
		GameObject skillFx = null;
		if (skillFxTransform != null)
		{
			skillFx = skillFxTransform.gameObject;
		}
		if (skillFx != null)
		{
			skillFx.SetActive(false);
		}
	}

	/// <summary>
	/// Takes teamA's direction from attackForward.z: negative means right to left, zero or positive
	/// means left to right. Baller data is saved before the lineup is rebuilt, then fetter skills,
	/// the board and each name entry with its buff state are refreshed.
	/// </summary>
	public void changeTeamBaller()
	{
		PRIVORADirectionOfAttack directionOfAttack = PRIVORADirectionOfAttack.FromLeftToRight;
		if (teamA.attackForward.z < 0f)
		{
			directionOfAttack = PRIVORADirectionOfAttack.FromRightToLeft;
		}
		teamA.saveBallerData();
		teamA.refreshLineup("PRIVORATeamA", teamAData, directionOfAttack);
		teamA.initFetterSkill();
		fetterMatchBoard.loadTeamA(teamA.data.matchAttrs);
		if(nameList_.Count>0)
        {
            for(int i=0;i<nameList_.Count;i++)
            {
				nameList_[i].refreshName();
				nameList_[i].setStateBuff();
			}
        }
	}

	public void ShowChangeTeamBallerBoard()
	{
		CMM.current.ui.show<PRIVORAChangeTeamBallerBoard>("Prefabs/UI/CoreGame/");
	}

	/// <summary>
	/// Reopens the camera and background, clears the active-skill flag and cooldowns of every teamA
	/// baller, then rebuilds the lineup and shows the change board. TeamB baller 10 becomes last
	/// holder and shooter before kickOffAfterGoal starts.
	/// </summary>
	public void resetFetterGame()
	{
		switchCameras.openCameraNow();
		openBackGround();
		resetTimeScale();
		for (int i = 0; i < teamA.ballers.Length; i++)
		{
			teamA.ballers[i].isExeActiveSkill = false;
			teamA.ballers[i].bookSkillCDTime = -1f;
			teamA.ballers[i].skillCDTime = 0f;
		}
		changeTeamBaller();
		ShowChangeTeamBallerBoard();
		lastHoldingBaller = teamB.ballers[10];
		lastShootBaller = teamB.ballers[10];
		StartCoroutine(kickOffAfterGoal());
		// StartCoroutine has already run kickOffAfterGoal up to its first yield before the scores
		// become 2 and 0.
		teamA.score = 2;
		teamB.score = 0;
	}
}
