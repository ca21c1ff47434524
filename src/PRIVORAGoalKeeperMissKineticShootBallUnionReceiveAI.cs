/*
 * Plays a goalkeeper save timed to a shot in flight. The remaining flight time less the hit time
 * and paramFixTime gives the delay before the left or right save state starts. Hit, energy use and
 * ending waits follow, then stopThisAi.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class PRIVORAGoalKeeperMissKineticShootBallUnionReceiveAI : PRIVORAGoalKeeperShootBallUnionReceiveAI
{
	/// <summary>
	/// Reused for every frame wait so no new object is made per yield.
	/// </summary>
	WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
	public PRIVORAGoalKeeperMissKineticShootBallUnionReceiveAI()
	{
		level++;
		ratio = 0.72f;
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
        setAnimationParams();
		// E.g. 1.2 s of flight left, hitTime 0.5 and paramFixTime 0.25 wait 0.45 s, so the hit
		// frame comes 0.25 s early. A negative value skips the wait.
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

        doConsumeExtEnergy(keeper,saveType_);

		elapsedtime = param.waitingTimeWhenEnding;
		while (elapsedtime > 0)
		{
			yield return waitForEndOfFrame;
			elapsedtime -= CMM.current.deltaTime;
		}

		stopThisAi(keeper);
	}

	/// <summary>
	/// Copies the save parameters from shootData_ and appends "L" or "R" to the state name by
	/// isParamLeft.
	/// </summary>
	void setAnimationParams()
	{
        param = shootData_.param;

        if (shootData_.isParamLeft) {
            stateName_ = param.stateName + "L";
        } else {
            stateName_ = param.stateName + "R";
        }
    }


}
