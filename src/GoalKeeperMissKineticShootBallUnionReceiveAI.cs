using System.Collections;
using UnityEngine;

/// <summary>
/// Save attempt that misses: the dive is timed like the others but ends without playing the ball.
/// </summary>
public class GoalKeeperMissKineticShootBallUnionReceiveAI : GoalKeeperShootBallUnionReceiveAI
{
	public GoalKeeperMissKineticShootBallUnionReceiveAI()
	{
		this.level++;
		this.ratio = 0.72f;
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
		setAnimationParams();
		// The wait is flight time minus hitTime minus 0.25 s; a negative value means no wait and
		// the dive starts at once.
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
		// The energy cost is charged after hitTime whether or not the dive reaches the ball.
		doConsumeExtEnergy(keeper, saveType_);
		time = param.waitingTimeWhenEnding;
		while (time > 0f)
		{
			yield return new WaitForEndOfFrame();
			time -= GM.current.deltaTime;
		}
		stopThisAi(keeper);
	}

	private void setAnimationParams()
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
