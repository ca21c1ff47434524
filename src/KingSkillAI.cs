/*
 * Performs a long-range shot skill as a coroutine. If the ball is still in flight, the baller
 * first runs to its pass position until the flight time ends. The shot result is then fetched
 * once, and the KingL animation and the ball animator play for hitTime1. The ball is released with
 * shootBallByResult, followed by a further hitTime2 wait. Aborts during either wait play the
 * Waiting state and call the stopThisAi override here, which restores the colliders, root motion,
 * ball reset flag and movement flags that execute changed.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class KingSkillAI : LongBallSkillAI
{
	private const float shootTime = 0.38f;

	private const float hitTime1 = 1.0488f;

	private const float hitTime2 = 1.7112f;

	private const float waitWhenEndingTime = 0.8f;

	private int k = 0;

	public KingSkillAI()
	{
		ratio = 0.1119f;
		L = "KingL";
		R = "KingR";
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		// When the rival goalkeeper has the ShiZiHou state, addBuffToBFromA is called with that
		// goalkeeper and this baller before the shot starts.
		if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
		{
			CoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
		}
		CoreGameManager.current.football.isTapShootButton = true;
		if (currentBaller.isDribblingThinkShootOK)
		{
			currentBaller.isDribblingThinkShootOK = false;
		}
		Football football = CoreGameManager.current.football;
		if (CoreGameManager.current.isFlying())
		{
			Vector3 position = football.passPosition;
			// Remaining flight time is the total fly time minus what the kinetic motion has
			// already used. If it is zero or less, the wait is skipped.
			float flyTime = football.flyTime - CoreGameManager.current.getKineticElapsedtime();
			float et = 0f;
			bool ishit = false;
			while (et < flyTime)
			{
				if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
				{
					stopThisAi(currentBaller);
					yield break;
				}
				et += GM.current.deltaTime;
				// Runs toward the pass position until within 0.2 units, then holds with a zero
				// temporary velocity until the flight time is used up.
				if (!currentBaller.IsEnterArea(position, 0.2f))
				{
					currentBaller.ForwardTo(position, currentBaller.getMaxVelocity(), position);
				}
				else if (!ishit)
				{
					currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0f);
				}
				yield return new WaitForEndOfFrame();
			}
			currentBaller.resetTempVelocity(0f, 0f);
			position = Vector3.zero;
		}
		football.isNeedResetingBallPosition = false;
		string path2 = "Audio/skillAudio/";
		string soundEffectId2 = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1(path2 + soundEffectId2);
		// The body collider stays off for the whole shot. Both the abort paths and the normal end
		// turn it back on in stopThisAi.
		currentBaller.setBodyColliderEnabled(false);
		// The result is decided before the animation, and shootingPoint is derived from it. Both
		// are used again at release unless the guide override below replaces them.
		SaveType shootResult = currentBaller.getShootResult();
		Vector3 shootingPoint = currentBaller.getShootingPoint(shootResult);
		bool isBreakThrow = false;
		// GoalIn, HasSaved and HasPushed count as break-throughs. They reset the steal-forbid time
		// and open the break-through camera, which stopThisAi closes.
		switch (shootResult)
		{
		case SaveType.GoalIn:
		case SaveType.HasSaved:
		case SaveType.HasPushed:
			isBreakThrow = true;
			currentBaller.resetSkillDribblingAIForbitStealTime();
			break;
		}
		if (isBreakThrow)
		{
			CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
			CoreGameManager.current.openBreakthrowCamera(0.2f, 3f, new Vector3(-5f, 2f, 6f), new Vector3(5f, 2f, 6f));
		}
		GameObject skillEffect = CoreGameManager.current.showSkillEffect(GM.current.transform, 118);
		if (skillEffect)
		{
			skillEffect.transform.position = currentBaller.transform.position;
			skillEffect.transform.rotation = currentBaller.transform.rotation;
		}
		string aniName = L;
		currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
		currentBaller.isHeadIKEnabled = true;
		currentBaller.useRootMotionBySkill = true;
		currentBaller.animator.Play(aniName, 0, 0f);
		currentBaller.animator.Update(0f);
		currentBaller.stopTickMoveTo = true;
		// Ball physics are stopped and the ball animator takes over, so the ball follows the kick
		// animation until release.
		CoreGameManager.current.stopKinetic();
		football.resetRigidbodyVelocity();
		football.setRigiboadyfalse();
		CoreGameManager.current.footBallAnimatorController.playKing(currentBaller);
		// Waits hitTime1 (1.0488 s) of game time. Each frame the effect is shifted by the
		// animator's deltaPosition so it moves with the baller.
		for (float et = 0f; et < hitTime1; et += GM.current.deltaTime)
		{
			if (!currentBaller.stopAI && CoreGameManager.current.matchState == MatchState.Normal)
			{
				if (skillEffect)
				{
					skillEffect.transform.position += currentBaller.animator.deltaPosition;
				}
				yield return new WaitForEndOfFrame();
				continue;
			}
			currentBaller.animator.Play("Waiting");
			currentBaller.animator.Update(0f);
			stopThisAi(currentBaller);
			yield break;
		}
		// Release point: the ball animator stops and collisions come back on. An inactive ball
		// ends the skill without a shot.
		CoreGameManager.current.footBallAnimatorController.stopAnimator();
		football.setCollosionEnabled(true);
		CoreGameManager.current.lastShootBaller = currentBaller;
		if (!football.gameObject.activeSelf)
		{
			stopThisAi(currentBaller);
			yield break;
		}
		CoreGameManager.current.loadGrassFX();
		if (currentBaller.isMoDiBuff())
		{
			CoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
		}
		CoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
		CoreGameManager.current.lastHoldingBaller = currentBaller;
		football.setColliderEnabled(true);
		shootBallMoveing(currentBaller);
		// Guide override: while guide 115 is pending and 116 is not, 116 is closed and the shot is
		// forced to GoalIn, with the shooting point recomputed for the new result.
		if (CoreGameManager.current.guideState && GM.current.playerClub.needGuide(115) && !GM.current.playerClub.needGuide(116))
		{
			GM.current.playerClub.closeGuide(116);
			shootResult = SaveType.GoalIn;
			shootingPoint = currentBaller.getShootingPoint(shootResult);
		}
		currentBaller.shootBallByResult(shootResult, shootingPoint);
		float elapsed = 0f;
		// Keeps the skill active for hitTime2 (1.7112 s) after the shot, aborting if the AI is
		// stopped or play leaves Normal.
		while (elapsed < hitTime2)
		{
			elapsed += GM.current.deltaTime;
			if (currentBaller.stopAI || CoreGameManager.current.matchState != MatchState.Normal)
			{
				currentBaller.animator.Play("Waiting");
				currentBaller.animator.Update(0f);
				stopThisAi(currentBaller);
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		stopThisAi(currentBaller);
	}

	/// <summary>
	/// Replaces the base cleanup without calling it. It re-enables ball position resetting, clears
	/// shootStarting and leaves head IK enabled.
	/// </summary>
	protected override void stopThisAi(Baller currentBaller)
	{
		CoreGameManager.current.closeBreakthrowCamera();
		currentBaller.setBodyColliderEnabled(true);
		currentBaller.isHeadIKEnabled = false;
		CoreGameManager.current.footBallAnimatorController.stopAnimator();
		currentBaller.useRootMotionBySkill = false;
		Football football = CoreGameManager.current.football;
		football.setCollosionEnabled(true);
		football.isNeedResetingBallPosition = true;
		currentBaller.skillDribblingAIForbitStealTime = -1f;
		currentBaller.isHeadIKEnabled = true;
		if (currentBaller.stopTickMoveTo)
		{
			currentBaller.stopTickMoveTo = false;
		}
		CoreGameManager.current.football.shootStarting = false;
	}

	/// <summary>
	/// Runs LongBallSkillAI's execute coroutine, bypassing this override.
	/// </summary>
	public IEnumerator sbd(Baller P0)
	{
		return base.execute(P0);
	}

	/// <summary>
	/// Calls LongBallSkillAI's stopThisAi, bypassing the override above.
	/// </summary>
	public void sbe(Baller P0)
	{
		base.stopThisAi(P0);
	}
}
