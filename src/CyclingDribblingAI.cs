/*
 * Runs a cycling dribble skill as a coroutine. It shows effects on both feet, plays the left
 * cycling animation and the ball animation, and holds for up to 2.7 seconds of game time while the
 * baller keeps the ball. The hold ends early on a non-normal match state, a stopAI request, or
 * when canShoot is true. If the window ends with the ball kept, a passive skill and commentary
 * fire. stopThisAi reverses the camera, effects, ball animator, root motion and head IK.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CyclingDribblingAI : MarseilleTurnDribblingAI
{
	public float WaitTime1 = 0.1f;

	public float WaitTime2 = 1f;

	public float speed = 5f;

	public float ballspeed = 2.9f;

	private bool found_;

	public CyclingDribblingAI()
	{
		// Adds to the inherited ratio rather than replacing it.
		ratio += 0.1f;
		leftStateName = "CyclingL";
		rightStateName = "CyclingR";
		param = AnimatorParam.SkillCycle;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		Football football = CoreGameManager.current.football;
		string value = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1(string.Concat("Audio/skillAudio/", value));
		currentBaller.isHeadIKEnabled = false;
		string hAnimationName = leftStateName;
		bool isSkillUnion = false;
		// When a union receive starts, a breakthrough camera opens and the steal-forbid timer is
		// reset; that timer later delays stopAI.
		isSkillUnion = CoreGameManager.current.tryPassSkillGrabUnionReceiveAI(currentBaller, false);
		if (isSkillUnion)
		{
			CoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-5f, 2f, 6f), new Vector3(5, 2, 6));
			currentBaller.resetSkillDribblingAIForbitStealTime();
		}
		currentBaller.stopTickMoveTo = true;
		currentBaller.RotateTo(currentBaller.theOtherTeam.goalmouthCenterPoint);
		CoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, true, "109");
		CoreGameManager.current.showOrHideBallerFx(currentBaller.rightFootTransform, true, "109");
		currentBaller.useRootMotionBySkill = true;
		currentBaller.animator.Play(hAnimationName, 0, 0f);
		currentBaller.animator.Update(0f);
		CoreGameManager.current.stopKinetic();
		while (CoreGameManager.current.isKineticUpdate())
		{
			Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
			yield return new WaitForEndOfFrame();
		}
		CoreGameManager.current.footBallAnimatorController.playCaiDanChe(currentBaller);
		float _time = 0f;
		// The loop ends early when possession changes; in that case the success path below is
		// skipped.
		while (_time < 2.7f && currentBaller == CoreGameManager.current.possessingBaller)
		{
			_time += GM.current.deltaTime;
			if (CoreGameManager.current.matchState != MatchState.Normal)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			if (isSkillUnion)
			{
				// In the union case stopAI is honoured only once this timer, reduced by
				// Time.deltaTime, drops below zero.
				currentBaller.skillDribblingAIForbitStealTime -= Time.deltaTime;
				if (currentBaller.stopAI && currentBaller.skillDribblingAIForbitStealTime < 0f)
				{
					stopThisAi(currentBaller);
					yield break;
				}
			}
			else if (currentBaller.stopAI)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			// A shooting chance ends the dribble without the success passive or commentary.
			if (canShoot(currentBaller))
			{
				stopThisAi(currentBaller);
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		// Called here for the normal end too, so cleanup runs before the success check.
		stopThisAi(currentBaller);
		if (currentBaller != CoreGameManager.current.possessingBaller)
		{
			yield break;
		}
		currentBaller.tryInvokingPassiveSkill("BreakThroughSuccAICondition");
		// The integer Random.Range excludes its upper bound, so the suffix is 1, 2 or 3.
		CMM.current.playCommentary("_26past" + Random.Range(1, 4).ToString(), 2);
	}

	protected override void stopThisAi(Baller currentBaller)
	{
		Football football = CoreGameManager.current.football;
		CoreGameManager.current.closeBreakthrowCamera();
		CoreGameManager.current.showOrHideBallerFx(currentBaller.leftFootTransform, false, "109");
		CoreGameManager.current.showOrHideBallerFx(currentBaller.rightFootTransform, false, "109");
		CoreGameManager.current.footBallAnimatorController.stopAnimator();
		currentBaller.useRootMotionBySkill = false;
		currentBaller.skillDribblingAIForbitStealTime = -1f;
		football.setCollosionEnabled(true);
		currentBaller.isHeadIKEnabled = true;
		// Clears the move-to block set at the start of execute.
		if (currentBaller.stopTickMoveTo)
		{
			currentBaller.stopTickMoveTo = false;
		}
	}
}
