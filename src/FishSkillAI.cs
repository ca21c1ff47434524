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
		Vector3 a = currentBaller.theOtherTeam.goalmouthCenterPoint;
		float y = 0f;
		Vector3 vector = new Vector3(a.x, y, a.z);
		Vector3 a2 = new Vector3(shootPoint.x, y, shootPoint.z);
		Vector3 vector2 = a2 - vector;
		Vector3 normalized = vector2.normalized;
		float d = 1f;
		return a2 + normalized * d;
	}

	protected override void stopThisAi(Baller currentBaller)
	{
		// The run pose is set before the base cleanup, so the baller does not stay in the dive
		// pose.
		currentBaller.animator.Play("Run6ForWaiting");
		currentBaller.animator.Update(0f);
		base.stopThisAi(currentBaller);
	}
}
