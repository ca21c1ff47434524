/*
 * Times a goalkeeper save against a shot in flight. After base setup, the remaining flight time
 * sets how long to wait before the chosen left or right save state starts. Then hit, energy use
 * and ending phases follow, and stopThisAi closes.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAGoalKeeperIgnoreKineticShootBallUnionReceiveAI : PRIVORAGoalKeeperShootBallUnionReceiveAI
{
	/// <summary>
	/// One cached instance is yielded every frame instead of allocating a new one.
	/// </summary>
	WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
	public PRIVORAGoalKeeperIgnoreKineticShootBallUnionReceiveAI()
	{
		level++;
		ratio = 0.73f;
		param = PRIVORAAnimatorParam.SaveBall;
		priority = DFCAIPriority.Medium;
		paramFixTime = 0.25f;
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		reset();

		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		PRIVORAGoalKeeper keeper = currentBaller as PRIVORAGoalKeeper;
		exePassive(keeper);
		initData(keeper);
		if (lastShootBaller != null)
		{
			keeper.TurnToAtOnce(lastShootBaller.transform.position);
		}
		ballFlyTime_ = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
		setAnimationParams(true);
		// Starts the animation so its hit frame lands paramFixTime before the ball arrives; e.g.
		// flyTime 1.5 with 0.5 elapsed leaves 1.0, minus hitTime 0.35 and 0.25 waits 0.4 s. A
		// negative result skips the wait.
		float elapsedtime = ballFlyTime_ - param.hitTime - paramFixTime;

		while (elapsedtime > 0)
		{
			yield return waitForEndOfFrame;
			elapsedtime -= CMM.current.deltaTime;
		}
		keeper.isHeadIKEnabled = true;
		keeper.useRootMotionBySkill = true;
		keeper.animator.Play(stateName_, 0, 0);
		keeper.animator.Update(0);
		elapsedtime = param.hitTime;

		while (elapsedtime > 0)
		{


			yield return waitForEndOfFrame;
			elapsedtime -= CMM.current.deltaTime;
		}

		doConsumeExtEnergy(keeper, saveType_);

		elapsedtime = param.waitingTimeWhenEnding;
		while (elapsedtime > 0)
		{
			yield return waitForEndOfFrame;
			elapsedtime -= CMM.current.deltaTime;
		}

		stopThisAi(keeper);
	}

	void setAnimationParams(bool isTimeOK)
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
