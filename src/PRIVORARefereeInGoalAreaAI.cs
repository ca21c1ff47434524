/*
 * Moves the referee out of the way when it is deep near a goal. think is true once the referee's
 * |z| passes half the field length minus the goal-area width. The routine then takes one step
 * toward a point near the ball, with its x pushed outward, at speed 4.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using IFix;
public class PRIVORARefereeInGoalAreaAI : PRIVORARefereeBallerAI
{
	public PRIVORARefereeInGoalAreaAI()
    {
		this.level++;
		this.param = PRIVORAAnimatorParam.AirVolley;
	}

	protected override bool think(PRIVORABaller currentBaller)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13764))    
		{    
		    return IFix.WrappersManagerImpl.GetPatch(13764).__Gen_Wrap_30(this, currentBaller);    
		}    
		// For example, a length of 105 and a GoalAreaWidth of 5.5 make the threshold |z| > 46.75.
		return Mathf.Abs(currentBaller.transform.position.z) > DFCGM.current.field.Length * 0.5f - DFCGM.current.field.GoalAreaWidth;
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		if(IFix.WrappersManagerImpl.IsPatched(13765))    
		{    
		    return IFix.WrappersManagerImpl.GetPatch(13765).__Gen_Wrap_95(this, currentBaller);    
		}    
		return this.executeRoutine(currentBaller);
	}

	private IEnumerator executeRoutine(PRIVORABaller currentBaller)
	{
		Vector3 runTarget = PRIVORACoreGameManager.current.football.transform.position;
		// The target z is clamped to ±31, at the ball's end.
		if (Mathf.Abs(runTarget.z) > 31f)
		{
			runTarget.z = 31f * Mathf.Sign(runTarget.z);
		}
		// When the x gap to the referee is under 5, the target moves 5 further from the center
		// line in the ball's x direction. When the gap is over 15, it moves 15. For example, a
		// ball at x 3 with the referee at x 1 gives a target x of 8.
		if (Mathf.Abs(runTarget.x - currentBaller.transform.position.x) < 5f)
		{
			if (runTarget.x > 0f)
			{
				runTarget.x += 5f;
			}
			else
			{
				runTarget.x -= 5f;
			}
		}
		else if (Mathf.Abs(runTarget.x - currentBaller.transform.position.x) > 15f)
		{
			if (runTarget.x > 0f)
			{
				runTarget.x += 15f;
			}
			else
			{
				runTarget.x -= 15f;
			}
		}
		base.onBeforeRealExecute(currentBaller, null);
		// Runs at speed 4 and faces the target, then waits one physics step before the routine
		// ends.
		currentBaller.ForwardTo(runTarget, 4f, runTarget);
		yield return new WaitForFixedUpdate();
		yield break;
	}
	public bool nif(PRIVORABaller currentBaller)
	{
		return base.think(currentBaller);
	}
	public IEnumerator nig(PRIVORABaller currentBaller)
	{
		return base.execute(currentBaller);
	}
}
