/*
 * Runs a dribbling skill as a coroutine: it plays the skill sound and decides whether the heading
 * and pass-skill receive path applies. It then turns the baller toward the opponents' goal, plays
 * the left-foot animation with root motion, waits for kinetic updates to stop and starts the ball
 * animation. For AnimatorTime1 seconds it checks each frame for reasons to abort. Every exit from
 * the timed loop goes through stopThisAi, which removes the camera, foot effects, root motion and
 * steal protection that execute turned on.
 */
using System.Collections;
using UnityEngine;

public class ElasticolingDribblingAI : MarseilleTurnDribblingAI
{
	private float Height = 0f;

	private bool isLasting;

	private Vector3 target;

	private string stateName;

	protected string stateNameL_ = "ElasticolingL";
	protected string stateNameR_ = "ElasticolingR";

	private bool found_;
	private bool Left_ = true;

	public float AnimatorTime1 = 2.4f;

	public float AnimatorTime2 = 1f;

	public float foward = 1f;

	public float left = 0.1f;

	public float speed1 = 3f;

	public float speed2 = 8f;

	public float animationspeed1 = 1f;

	public float animationspeed2 = 2f;

	public float ballspeed = 2.9f;

	public ElasticolingDribblingAI()
	{
		this.ratio = 0.532f;
		this.priority = AIPriority.Low;
		this.level = 200;
		this.type = AIType.Initiative;
		// Adding 0.2 to the 0.532 set above gives a final ratio of 0.732.
		this.ratio += 0.2f;
		this.stateNameL_ = "ElasticolingL";
		this.stateNameR_ = "ElasticolingR";
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		// Uses the sound of the baller's first skill, so data.skills must hold at least one entry.
		string skillSoundID = currentBaller.data.skills[0].soundEffectId;

		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + skillSoundID);
		currentBaller.isHeadIKEnabled = false;
		Football football = CoreGameManager.current.football;
		bool needHeading = false;
		// In non-training games the heading path depends on whether tryPassSkillGrabUnionReceiveAI
		// succeeds. The TrainGameDownPassCenter state turns it on regardless.
		if (CoreGameManager.current.notTrainGame())
		{
			needHeading = CoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller);
		}
		if (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter)
		{
			needHeading = true;
		}
		var f = currentBaller.transform.forward;
		this.Height = 2.5f;
		this.stateName = this.stateNameL_;
		this.Left_ = true;
		// stateName was just set to the left state, so the effect is placed on the left foot.
		if (this.stateName == this.stateNameL_)
		{
			CoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, true, "108");
		}
		else
		{
			CoreGameManager.current.showOrHideBallerFx(currentBaller.rightFootTransform, true, "108");
		}
		if (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter)
		{
			// In this training state, team B's baller at index 7 is told to run
			// PassSkillUnionReceiveAI so that someone is ready to receive.
			CoreGameManager.current.teamB.ballers[7].tryInvokingReceiveAI<PassSkillUnionReceiveAI>(null);
		}
		else if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > 36f)
		{
			// Once the baller is more than 36 units up the pitch in the attack direction, it faces
			// the goal center directly.
			currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
		}
		else
		{
			// goalSide is the sign of the goal's z, for example -1 for a goal at z = -52; a goal at z =
			// 0 divides zero by zero.
			float goalSide = Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z) / currentBaller.theOtherTeam.goalmouthCenterPoint.z;
			// Otherwise it faces straight up the pitch from its own x toward z = ±52 on the goal's
			// side, rather than cutting in toward the goal.
			currentBaller.TurnToAtOnce(new Vector3(currentBaller.transform.position.x, 0f, 52f * goalSide));
		}
		if (needHeading)
		{
			CoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-5f, 2f, 6f), new Vector3(5f, 2f, 6f));
			// Starts the window in which the baller can't be robbed. The loop below counts it
			// down.
			currentBaller.resetSkillDribblingAIForbitStealTime();
		}

		currentBaller.useRootMotionBySkill = true;
		currentBaller.animator.Play(this.stateName, 0, 0f);
		// Update(0) applies the first frame of the state at once, so root motion starts from that
		// pose.
		currentBaller.animator.Update(0f);
		currentBaller.stopTickMoveTo = true;
		CoreGameManager.current.stopKinetic();
		// Waits whole fixed steps until the kinetic system reports it has stopped, so it does not
		// fight the root motion.
		while (CoreGameManager.current.isKineticUpdate())
		{
			Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
			yield return new WaitForFixedUpdate();
		}
		CoreGameManager.current.footBallAnimatorController.playBallCow(currentBaller);
		float elapsedTime = 0f;
		// Runs for AnimatorTime1 seconds of scaled time, which is 2.4 s by default.
		while (elapsedTime < this.AnimatorTime1)
		{
			elapsedTime += Time.deltaTime;
			if (CoreGameManager.current.notNormalGame())
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			if (needHeading)
			{
				// On the heading path stopAI is ignored until this countdown drops below zero.
				currentBaller.skillDribblingAIForbitStealTime -= Time.deltaTime;
				if (currentBaller.stopAI && currentBaller.skillDribblingAIForbitStealTime < 0f)
				{
					this.stopThisAi(currentBaller);
					yield break;
				}
			}
			else if (currentBaller.stopAI)
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			// The skill ends early as soon as a shot becomes possible.
			if (this.canShoot(currentBaller))
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			yield return new WaitForEndOfFrame();

		}
		this.stopThisAi(currentBaller);
		// Reached only when the full duration passes without an abort. Random.Range(1, 4) picks 1,
		// 2 or 3 for the commentary clip.
		currentBaller.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
		CMM.current.playCommentary("_26past" + Random.Range(1, 4).ToString(), 2);
	}

	/// <summary>
	/// Clears the fx on both feet and sets the steal-protection time to -1, so the countdown counts
	/// as expired. It also turns ball collision back on.
	/// </summary>
	protected override void stopThisAi(Baller currentBaller)
	{
		Football football = CoreGameManager.current.football;
		CoreGameManager.current.closeBreakthrowCamera();
		CoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, false, "108");
		CoreGameManager.current.showOrHideBallerFx(currentBaller.rightFootTransform, false, "108");
		CoreGameManager.current.footBallAnimatorController.stopAnimator();
		currentBaller.useRootMotionBySkill = false;
		currentBaller.skillDribblingAIForbitStealTime = -1f;
		football.setCollosionEnabled(true);
		currentBaller.isHeadIKEnabled = true;
		if (currentBaller.stopTickMoveTo)
		{
			currentBaller.stopTickMoveTo = false;
		}

	}

}
