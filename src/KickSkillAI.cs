/*
 * Runs a chasing kick tackle as a coroutine. The baller takes the defender returned by
 * getLastDefinder and runs at it for up to 20 seconds of game time, then plays a left or right
 * kick on the side where the target stands. A random roll against SideTackleSuccessRate sets the
 * isSlide flag that doSideTackle receives, and several of the target's skill states can cancel it.
 * The coroutine then waits out the animation and ends through stopThisAi, except when there is no
 * valid target at the start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class KickSkillAI : TackleSkillAI
{
	/// <summary>
	/// Animator state names: the kick plays KickL when the target lies to the baller's left,
	/// otherwise KickR.
	/// </summary>
	private const string KickL = "KickL";

	private const string KickR = "KickR";

	public KickSkillAI()
	{
		level = 200;
		ratio = 0.1112f;
		param = AnimatorParam.Kick;
		type = AIType.Initiative;
		priority = AIPriority.HighesetHigher;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		lastDefinder_ = getLastDefinder(currentBaller);
		// Gives up when there is no target, or it is the rival goalkeeper, this baller itself, or a
		// teammate.
		if (!lastDefinder_ || lastDefinder_ == currentBaller.theOtherTeam.GKBaller || lastDefinder_ == currentBaller || lastDefinder_ && lastDefinder_.team == currentBaller.team)
		{
			yield break;
		}
		Baller target = lastDefinder_;
		// Chase budget in seconds of GM.current.deltaTime. The loop stops on reaching 1.5 units or
		// when the budget runs out, and the kick then goes ahead from wherever the baller stands.
		followTimeLimit = 20f;
		while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, target.transform.position) > 1.5f && followTimeLimit > 0f)
		{
			// Aborts the chase with cleanup when the own team has no best defender, the match
			// leaves Normal, the AI is stopped, or the ball was last held by this baller's team.
			if (currentBaller.team.myTeamBestDefender == null || CoreGameManager.current.matchState != MatchState.Normal || currentBaller.stopAI || CoreGameManager.current.lastHoldingBaller.team == currentBaller.team)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			currentBaller.ForwardTo(target.transform.position, currentBaller.getMaxVelocity(), target.transform.position);
			yield return new WaitForEndOfFrame();
			followTimeLimit -= GM.current.deltaTime;
		}
		Transform leftFootTransform = currentBaller.leftFootTransform;
		Transform rightFootTransform = currentBaller.rightFootTransform;
		GameObject skillEffect = CoreGameManager.current.showSkillEffect(rightFootTransform, 106);
		string audioPath = "Audio/skillAudio/";
		string soundEffectId = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1(audioPath + soundEffectId);
		// Target position in the baller's local space. A negative x means the target is on the
		// left, which selects KickL and parents the effect to the left foot.
		Vector3 targetLocal = currentBaller.transform.InverseTransformPoint(target.transform.position);
		string kickState = ((!(targetLocal.x < 0f)) ? KickR : KickL);
		float duration = 1.7199999f;
		target.lastGrabOrSlideBaller = currentBaller;
		doPassiveSkill(currentBaller, target);
		Vector3 position = target.transform.position;
		// Unless the two run in nearly opposite directions (an angle of 120 degrees or more), the
		// baller aims 0.6 units ahead of the target along its movement. A standing target has a
		// zero normalized velocity, so the dot is 0 and the offset is zero.
		if (Vector3.Dot(currentBaller.GetComponent<Rigidbody>().velocity.normalized, target.GetComponent<Rigidbody>().velocity.normalized) > -0.5f)
		{
			position = target.transform.position + target.GetComponent<Rigidbody>().velocity.normalized * 0.6f;
		}
		currentBaller.TurnToAtOnce(position);
		currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
		currentBaller.useRootMotionBySkill = true;
		// Random.Range(1, 100) yields 1..99, so the roll runs from 0.01 to 0.99. With a success
		// rate of 0.3, rolls 1..29 set isSlide. The checks below can only clear it.
		bool isSlide = UnityEngine.Random.Range(1, 100) / 100f < SideTackleSuccessRate(currentBaller, lastDefinder_, false) ? true : false;
		if (target.skillDribblingAIForbitStealTime > 0f)
		{
			isSlide = false;
		}
		if (target.isSkillXiaoFeiXiao() || target.isSkillKuangFeng() || target.isSkillLvYinJingLing())
		{
			isSlide = false;
		}
		// Independent of isSlide: 49 of the 99 possible rolls add a delayed buff involving the
		// target and the tackler when the target has this skill.
		if (target.isSkillMessiLighting() && UnityEngine.Random.Range(1, 100) < 50)
		{
			CoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
			CoreGameManager.current.addBuffDelay(target, currentBaller);
		}
		bool valueReturn = true;
		Vector3 startPosition = currentBaller.transform.position;
		currentBaller.animator.Play(kickState, 0, 0f);
		// Updating with zero time applies the new state at once, before the effect is parented to
		// a foot.
		currentBaller.animator.Update(0f);
		bool targetOnLeft = targetLocal.x < 0f;
		if (skillEffect)
		{
			if (targetOnLeft)
			{
				skillEffect.transform.SetParent(leftFootTransform);
			}
			else
			{
				skillEffect.transform.SetParent(rightFootTransform);
			}
			skillEffect.transform.localPosition = Vector3.zero;
		}
		if (skillEffect)
		{
			showOrHideEffect(skillEffect, true);
		}
		ConsumeEnergy(target, currentBaller);
		if (isSlide)
		{
			CoreGameManager.current.consumeExtEnergy(target);
		}
		float tackleDistance = 2f;
		// startPosition is still the current position here, so this is a point 2 units from the
		// baller toward the aim point.
		Vector3 latestMovePoint = currentBaller.transform.position + (position - startPosition).normalized * tackleDistance;
		doSideTackle(currentBaller, target, isSlide, valueReturn, latestMovePoint, true, true);
		float elapsed = 0f;
		// Holds the coroutine for the 1.72-second kick with no abort checks, then hides the effect
		// and cleans up.
		while (elapsed < duration)
		{
			elapsed += GM.current.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		if (skillEffect)
		{
			showOrHideEffect(skillEffect, false);
		}
		stopThisAi(currentBaller);
	}

	/// <summary>
	/// Runs the TackleSkillAI execute coroutine for the given baller instead of this override.
	/// </summary>
	public IEnumerator sav(Baller P0)
	{
		return base.execute(P0);
	}
}
