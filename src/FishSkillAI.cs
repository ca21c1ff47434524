/*
 * Heading-shot variant that uses SkillFish for every direction and raises landPointY to 1.8. It
 * puts the forward point one unit past the shot point on the side away from the goal, and returns
 * to a running state before the base cleanup.
 */
using UnityEngine;

public class FishSkillAI : HeadingShootSkillAI
{
	public FishSkillAI()
	{
		this.ratio += 0.31f;
		this.param = AnimatorParam.SkillFish;
		this.landPointY = 1.8f;
	}

	protected override AnimatorParam getParam(Vector3 targetDirection)
	{
		return this.param;
	}

	protected override Vector3 getForwardPoint(Baller currentBaller, Vector3 shootPoint)
	{
		Vector3 goalCenter = currentBaller.theOtherTeam.goalmouthCenterPoint;
		float y = 0f;
		Vector3 goalFlat = new Vector3(goalCenter.x, y, goalCenter.z);
		Vector3 shootFlat = new Vector3(shootPoint.x, y, shootPoint.z);
		// Example: goal at (0,0,52) and shot at (2,0,50) give roughly (2.71,0,49.29). A shot point
		// directly over the goal center normalizes to zero and returns that same point.
		Vector3 awayFromGoal = shootFlat - goalFlat;
		Vector3 normalized = awayFromGoal.normalized;
		float extraDistance = 1f;
		return shootFlat + normalized * extraDistance;
	}

	protected override void stopThisAi(Baller currentBaller)
	{
		// The running state is set before the base cleanup so the baller does not keep the skill
		// pose.
		currentBaller.animator.Play("Run6ForWaiting");
		currentBaller.animator.Update(0f);
		base.stopThisAi(currentBaller);
	}
}
