using System.Collections;
using UnityEngine;

/// <summary>
/// Save that lets the shot go by: the dive plays at the right moment, but the ball is left alone.
/// </summary>
public class GoalKeeperIgnoreKineticShootBallUnionReceiveAI : GoalKeeperShootBallUnionReceiveAI
{
	public GoalKeeperIgnoreKineticShootBallUnionReceiveAI()
	{
		this.level++;
		this.ratio = 0.73f;
		this.param = AnimatorParam.SaveBall;
		this.priority = AIPriority.Medium;
		this.paramFixTime = 0.25f;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		reset();
		Football football = CoreGameManager.current.football;
		GoalKeeper keeper = currentBaller as GoalKeeper;
		exePassive(keeper);
		initData(keeper);
		if (lastShootBaller != null) keeper.TurnToAtOnce(lastShootBaller.transform.position);
		ballFlyTime_ = CoreGameManager.current.football.flyTime - CoreGameManager.current.getKineticElapsedtime();
		setAnimationParams(isTimeOK: true);
		// Start the dive early enough that its hit frame lands paramFixTime (0.25 s) before the
		// ball arrives; e.g. 1.0 s flight and 0.45 s hitTime gives a 0.3 s wait.
		float time = ballFlyTime_ - param.hitTime - paramFixTime;
		while (time > 0f)
		{
			yield return new WaitForEndOfFrame();
			time -= GM.current.deltaTime;
		}
		keeper.isHeadIKEnabled = true;
		keeper.useRootMotionBySkill = true;
		keeper.animator.Play(stateName_, 0, 0f);
		keeper.animator.Update(0f);
		for (time = param.hitTime; time > 0f; time -= GM.current.deltaTime)
		{
			yield return new WaitForEndOfFrame();
		}
		// Extra energy is spent once the hit frame is reached, even though the ball is not
		// touched.
		doConsumeExtEnergy(keeper, saveType_);
		time = param.waitingTimeWhenEnding;
		while (time > 0f)
		{
			yield return new WaitForEndOfFrame();
			time -= GM.current.deltaTime;
		}
		stopThisAi(keeper);
	}

	private void setAnimationParams(bool isTimeOK)
	{
		param = shootData_.param;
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
