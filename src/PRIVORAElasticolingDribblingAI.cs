/*
 * Runs a dribbling skill as a coroutine that plays a sound, shows a foot effect, turns the baller,
 * and plays the left Elasticoling animation with root motion. It waits for the kinetic update to
 * stop, starts the ball animation, then loops for AnimatorTime1 seconds. Each frame it checks the
 * game mode, stopAI (delayed by a steal-forbid timer after a received pass skill) and canShoot,
 * and any of these ends the skill early. stopThisAi undoes every flag, effect and camera execute
 * turns on, so every exit goes through it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAElasticolingDribblingAI : PRIVORAMarseilleTurnDribblingAI
{

    public float AnimatorTime1 = 2.4f;

    public float AnimatorTime2 = 1f;

    public float foward = 1f;

    public float left = 0.1f;

    public float speed1 = 3f;

    public float speed2 = 8f;

    public float animationspeed1 = 1f;

    public float animationspeed2 = 2f;

    public float ballspeed = 2.9f;

    private float Height;

    private bool isLasting = false;
	private Vector3 target;
    private string stateName;

	private bool found_;

	protected string stateNameL_ = "ElasticolingL";

	protected string stateNameR_ = "ElasticolingR";

	bool Left_ = true;

	public PRIVORAElasticolingDribblingAI()
		: base()
	{
		// The base ratio plus 0.2 gives a final ratio of 0.732.
		ratio = 0.532f;
        ratio += 0.2f;
		priority = DFCAIPriority.Low;
		level = 200;
		type = DFCAIType.Initiative;
	}
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
		string aSkillEffBall = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + aSkillEffBall);

		currentBaller.isHeadIKEnabled = false;

		PRIVORAFootball football = PRIVORACoreGameManager.current.football;

		bool isPassSkillReceived = false;

		if (PRIVORACoreGameManager.current.notTrainGame())
		{

			isPassSkillReceived = PRIVORACoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
		}
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter)
        {
			isPassSkillReceived = true;
        }

		Vector3 forward = currentBaller.transform.forward;

		Height = 2.5f;

		// The left state is chosen, so the foot effect below attaches to the left foot.
		this.stateName = this.stateNameL_;
		Left_ = true;

		if (this.stateName == this.stateNameL_)
		{
			PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, true, "108");
		}
		else
		{
			PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.rightFootTransform, true, "108");
		}

        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter)
        {
			PRIVORACoreGameManager.current.teamB.ballers[7].tryInvokingReceiveAI<PRIVORAPassSkillUnionReceiveAI>(null);
		}
        else if (((currentBaller.transform.position.z) * currentBaller.team.attackForward.z) > 36f)
        {
			currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
		}
		else
        {
			// o is the sign of the goal's z (±1). A goal at z = -52.5 gives o = -1, so the baller
			// faces straight ahead to (x, 0, -52).
			float o = Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z) / (currentBaller.theOtherTeam.goalmouthCenterPoint.z);
			currentBaller.TurnToAtOnce(new Vector3(currentBaller.transform.position.x, 0f, 52f * o));
		}

		if (isPassSkillReceived)
		{

			// Only a skill reached through a received pass gets the breakthrough camera and a
			// reset steal-forbid timer. The loop below counts that timer down.
			PRIVORACoreGameManager.current.openBreakthrowCamera(0.2f, 3.0f, new Vector3(-5, 2, 6), new Vector3(5, 2, 6));
			currentBaller.resetSkillDribblingAIForbitStealTime();
		}




		currentBaller.useRootMotionBySkill = true;
		currentBaller.animator.Play(this.stateName, 0, 0);
		// Update(0) applies the first frame of the new state at once, before the next engine tick.
		currentBaller.animator.Update(0f);
		currentBaller.stopTickMoveTo = true;
		PRIVORACoreGameManager.current.stopKinetic();
		// Waits one fixed step at a time until the kinetic update has stopped, so the ball
		// animation does not start while kinetics still move the ball.
		while (PRIVORACoreGameManager.current.isKineticUpdate())
		{
			Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
			yield return new WaitForFixedUpdate();
		}
		PRIVORACoreGameManager.current.footBallAnimatorController.playBallCow(currentBaller);

		// Time advances by CMM's deltaTime each frame, so the default 2.4 covers about 2.4 seconds
		// of game time.
		for (float time = 0f; time < this.AnimatorTime1; time += CMM.current.deltaTime)
		{
			if (isPassSkillReceived && !PRIVORACoreGameManager.current.isUseFootBallAnimator)
            {
				PRIVORACoreGameManager.current.isUseFootBallAnimator = true;
            }

			if (PRIVORACoreGameManager.current.notNormalGame())
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			else if (isPassSkillReceived)
			{
				// After a received pass skill, stopAI only ends the skill once this timer drops
				// below zero.
				currentBaller.skillDribblingAIForbitStealTime -= CMM.current.deltaTime;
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

			if (this.canShoot(currentBaller))
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			yield return mms;
		}
		// Only this path, with the full animation time run out, triggers the breakthrough-success
		// passive skill and commentary. Random.Range(1, 4) picks 1, 2 or 3.
		this.stopThisAi(currentBaller);
		currentBaller.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
		CMM.current.playCommentary("_26past" + Random.Range(1, 4), 2);


	}

	/// <summary>
	/// Both foot effects are hidden, so cleanup does not depend on which state was played. Setting
	/// the steal-forbid time to -1 leaves it expired for the next skill.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		PRIVORAFootball aFootball = PRIVORACoreGameManager.current.football;
        // 结束镜头
        PRIVORACoreGameManager.current.closeBreakthrowCamera();
	    PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, false, "108");
        PRIVORACoreGameManager.current.showOrHideBallerFx(currentBaller.rightFootTransform, false, "108");
		PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
		currentBaller.useRootMotionBySkill = false;
		currentBaller.skillDribblingAIForbitStealTime = -1f;
		aFootball.setCollosionEnabled(true);
		currentBaller.isHeadIKEnabled = true;
		if (currentBaller.stopTickMoveTo)
		{
			currentBaller.stopTickMoveTo = false;
		}
	}
}
