/*
 * Sets up a heading-shot variant that always uses the fish animator parameter, whatever the
 * direction. It places its forward point one unit past the shot point, away from the goal.
 */
using UnityEngine;

public class PRIVORAFishSkillAI : PRIVORAHeadingShootSkillAI
{
	public PRIVORAFishSkillAI()
	{
		ratio += 0.31f;
		param = PRIVORAAnimatorParam.SkillFish;
		landPointY = 1.8f;
	}
	protected override PRIVORAAnimatorParam getParam(Vector3 targetDirection)
	{
		return param;
	}


	/// <summary>
	/// Both points are flattened to y = 0. For example, goal (0,0,52) and shot (3,0,48) give
	/// direction (0.6,0,-0.8), so the result is (3.6,0,47.2).
	/// </summary>
	protected override Vector3 getForwardPoint(PRIVORABaller currentBaller, Vector3 shootPoint)
	{
		Vector3 goalmouthCenterPoint = currentBaller.theOtherTeam.goalmouthCenterPoint;
		Vector3 gpoint = new Vector3(goalmouthCenterPoint.x, 0f, goalmouthCenterPoint.z);
		Vector3 point = new Vector3(shootPoint.x, 0f, shootPoint.z);
		Vector3 awayFromGoal = point - gpoint;
		Vector3 normalized = awayFromGoal.normalized;
		float dist = 1f;
		return point + normalized * dist;
	}


	protected override void stopThisAi(PRIVORABaller currentBaller)
	{


		// Switches to a running state before the base cleanup.
		currentBaller.animator.Play("Run6ForWaiting");
		currentBaller.animator.Update(0f);
		base.stopThisAi(currentBaller);


	}
}
