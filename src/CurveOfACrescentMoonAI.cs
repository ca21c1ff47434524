/*
 * Runs a curved shot skill as a coroutine. First the baller is steered each frame toward a stand
 * position until breakCondition holds. Then movement is frozen, the baller faces the opposing goal
 * and plays a left or right shoot animation picked by which side of the baller the goal lies on.
 * After param.hitTime the ball is released through freeKickBallByResult, and after
 * param.waitingTimeWhenEnding the foot effect is hidden. stopThisAi undoes the root motion, body
 * collider, steal-forbid time and shoot camera set along the way, and each exit of execute calls
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CurveOfACrescentMoonAI : ShootWhileHoldingAI
{
	/// <summary>
	/// Set on each run from the goal's side of the baller; true selects rqy and the left-foot
	/// effect.
	/// </summary>
	private bool left;

	public CurveOfACrescentMoonAI()
	{
		level = 200;
		ratio = 0.1118f;
		type = AIType.Initiative;
		param = AnimatorParam.ShootWhileHolding;
		rqy = "ShootWhileL";
		rqz = "ShootWhileR";
		ballFlyFxid = "3072";
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		// Reset to -1 here and in stopThisAi; raised to 1 only when the free-kick result is
		// pushed, saved or a goal.
		currentBaller.skillShootAIForbitStealTime = -1f;

		//audio
		string soundEffectId = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId.ToString());
		Football football = CoreGameManager.current.football;
		Vector3 standPos = football.transform.position;
		currentBaller.resetTempVelocity(0f, 0f);
		while (true)
		{
			// Recomputed every frame from the ball's target position, so the stand position
			// follows a moving ball.
			standPos = getStandPos(football.targetPosition, currentBaller, football);
			if (breakCondition(currentBaller, football, standPos))
			{
				break;
			}
			currentBaller.ForwardTo(standPos, currentBaller.getMaxVelocity(), standPos);
			// Losing possession or a stopAI request ends the skill before any shot is taken.
			if (!currentBaller.isHolder() || currentBaller.stopAI)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		if (CoreGameManager.current.matchState == MatchState.FreeKick)
		{
			CoreGameManager.current.matchState = MatchState.Normal;
		}
		currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
		currentBaller.setBodyColliderEnabled(enabled: false);
		currentBaller.useRootMotionBySkill = true;
		currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
		// The outcome is fixed before the animation starts and is applied when the ball is
		// released below.
		SaveType freeKickShootResult = currentBaller.getFreeKickShootResult();
		bool flagFreeKick = false;
		if (freeKickShootResult == SaveType.HasPushed || freeKickShootResult == SaveType.HasSaved || freeKickShootResult == SaveType.GoalIn)
		{
			currentBaller.skillShootAIForbitStealTime = 1f;
			flagFreeKick = true;
		}
		// The goal point in the baller's local space; a negative x puts it on the baller's left,
		// so local (-3, 0, 20) picks rqy.
		Vector3 goalLocal = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint);
		left = false;
		if (goalLocal.x < 0f)
		{
			left = true;
		}
		string item = (left ? rqy : rqz);
		currentBaller.animator.Play(item, 0, 0f);
		// Zero-time update applies the Play call at once, so the following steps see the new
		// animator state.
		currentBaller.animator.Update(0f);
		onAnimationExecuting(currentBaller);
		GameObject FX = getFX(currentBaller, left);
		CoreGameManager.current.showOrHideEffect(FX, true);
		CoreGameManager.current.stopKinetic();
		while (CoreGameManager.current.isKineticUpdate())
		{
			Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
			yield return new WaitForEndOfFrame();
		}
		football.resetRigidbodyVelocity();
		football.setRigiboadyfalse();
		// The shot camera and union receive run only for team A and only on a pushed, saved or
		// goal result.
		if (flagFreeKick && currentBaller.team == CoreGameManager.current.teamA)
		{
			CoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
			CoreGameManager.current.playAnimKeyTime = true;
			CoreGameManager.current.AnimKeyTime = param.hitTime + 0.3f;
			CoreGameManager.current.openShootCamera(0.15f, 3f);
		}
		// Counts down by GM deltaTime; a stopAI request or foul state aborts here, so the ball is
		// never released.
		for (float t = param.hitTime; t > 0f; )
		{
			if (currentBaller.stopAI || CoreGameManager.current.matchState == MatchState.Fouls || CoreGameManager.current.matchState == MatchState.Fouling)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			t -= GM.current.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		onBeforeRealExecute(currentBaller, null);
		CoreGameManager.current.lastShootBaller = currentBaller;
		if (football.gameObject.activeSelf)
		{
			CoreGameManager.current.loadGrassFX();
			CoreGameManager.current.ballFlyDelayTime("3072", 0.2f, 0.5f);
			CoreGameManager.current.lastHoldingBaller = currentBaller;
			football.setColliderEnabled(true);
			currentBaller.freeKickBallByResult(freeKickShootResult);
		}
		// Post-shot wait; the foot effect is hidden both on abort and on normal completion.
		for (float t = param.waitingTimeWhenEnding; t > 0f; )
		{
			if (currentBaller.stopAI || CoreGameManager.current.matchState == MatchState.Fouls || CoreGameManager.current.matchState == MatchState.Fouling)
			{
				CoreGameManager.current.showOrHideEffect(FX, false);
				stopThisAi(currentBaller);
				yield break;
			}
			t -= GM.current.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		CoreGameManager.current.showOrHideEffect(FX, false);
		stopThisAi(currentBaller);
	}

	protected virtual GameObject getFX(Baller currentBaller, bool left)
	{

		GameObject returnValue = null;
		// int.Parse throws if the skill's fxId is not a whole number.
		int fxId = int.Parse(currentBaller.data.skills[0].fxId);
		if (left)
		{
			returnValue = getFootTransform(currentBaller.leftFootTransform, fxId);
		}
		else
		{
			returnValue = getFootTransform(currentBaller.rightFootTransform, fxId);
		}
		return returnValue;
	}

	/// <summary>
	/// Returns the last child named the effect id plus "(Clone)", so fxId 12 matches "12(Clone)";
	/// null when the foot transform is null or nothing matches.
	/// </summary>
	protected GameObject getFootTransform(Transform footTransform, int fxId)
	{
		GameObject returnValue = null;
		if (footTransform != null)
		{
			for (int i = 0; i < footTransform.childCount; i++)
			{
				Transform child = footTransform.GetChild(i);
				if (child != null && child.name.Equals(fxId + "(Clone)"))
				{

					returnValue = child.gameObject;
				}
			}
		}
		return returnValue;
	}

	protected override  void stopThisAi(Baller currentBaller)
	{
		currentBaller.resetTempVelocity(0f, 0f);
		currentBaller.useRootMotionBySkill = false;
		currentBaller.setBodyColliderEnabled(enabled: true);
		currentBaller.skillShootAIForbitStealTime = -1f;
		if (CoreGameManager.current.needShowShootCamera)
		{
			CoreGameManager.current.closeShootCamera();
		}
		CoreGameManager.current.football.shootStarting = false;
	}
}
