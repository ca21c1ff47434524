using System.Collections;
using UnityEngine;

/// <summary>
/// Save that parries the shot away, timing the push to the ball's arrival.
/// </summary>
public class GoalKeeperPushKineticShootBallUnionReceiveAI : GoalKeeperShootBallUnionReceiveAI
{
	public GoalKeeperPushKineticShootBallUnionReceiveAI()
	{
		this.level++;
		this.ratio = 0.7f;
		this.param = AnimatorParam.SaveBall;
		this.priority = AIPriority.Medium;
		this.paramFixTime = 0.25f;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		Football football = CoreGameManager.current.football;
		GoalKeeper keeper = currentBaller as GoalKeeper;
		reset();
		exePassive(keeper);
		initData(keeper);
		keeper.setTempVelocity(Vector3.zero, 0f, 0f);
		ballFlyTime_ = CoreGameManager.current.football.flyTime - CoreGameManager.current.getKineticElapsedtime();
		setAnimationParams(isTimeOK: true);
		// Unlike the other saves there is no paramFixTime lead, so the hit frame matches the
		// ball's arrival.
		float time = ballFlyTime_ - param.hitTime;
		// If the chosen animation can't reach its hit frame in time, the speed variant is used
		// instead.
		if (time < 0f)
		{
			setAnimationParams(isTimeOK: false);
			time = ballFlyTime_ - param.hitTime;
		}
		while (time > 0f)
		{
			yield return new WaitForEndOfFrame();
			time -= GM.current.deltaTime;
		}
		keeper.isHeadIKEnabled = false;
		keeper.useRootMotionBySkill = true;
		keeper.animator.Play(stateName_, 0, 0f);
		keeper.animator.Update(0f);
		// When the ball arrives before the hit frame, the push happens on arrival and the rest of
		// the animation still plays, keeping its total length the same.
		if (ballFlyTime_ < param.hitTime)
		{
			for (time = ballFlyTime_; time > 0f; time -= GM.current.deltaTime)
			{
				yield return new WaitForEndOfFrame();
			}
			doConsumeExtEnergy(keeper, saveType_);
			doPushBall(keeper, football);
			for (time = param.hitTime - ballFlyTime_; time > 0f; time -= GM.current.deltaTime)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			for (time = param.hitTime; time > 0f; time -= GM.current.deltaTime)
			{
				yield return new WaitForEndOfFrame();
			}
			doConsumeExtEnergy(keeper, saveType_);
			doPushBall(keeper, football);
		}
		for (time = param.waitingTimeWhenEnding; time > 0f; time -= GM.current.deltaTime)
		{
			yield return new WaitForEndOfFrame();
		}
		stopThisAi(keeper);
	}

	private void setAnimationParams(bool isTimeOK)
	{
		if (isTimeOK)
		{
			param = shootData_.param;
		}
		else
		{
			// speedParam is the fallback for shots that arrive too soon for the normal animation.
			param = shootData_.speedParam;
		}
		if (shootData_.isParamLeft)
		{
			stateName_ = param.stateName + "L";
		}
		else
		{
			stateName_ = param.stateName + "R";
		}
	}
}
