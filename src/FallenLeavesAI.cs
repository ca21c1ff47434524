/*
 * Sets up the parent curving-shot skill with its own ratio, shooting states and ball-flight
 * effect, and shows effect 2301 on the baller.
 */
using UnityEngine;

public class FallenLeavesAI : CurveOfACrescentMoonAI
{
	public FallenLeavesAI()
	{
		this.level = 200;
		this.ratio = 0.112f;
		this.type = AIType.Initiative;
		this.rqy = "ShootWhileL";
		this.rqz = "ShootWhileR";
		this.ballFlyFxid = "2302";
	}

	protected override GameObject getFX(Baller currentBaller, bool left)
	{
		return CoreGameManager.current.showSkillEffect(currentBaller.transform, 2301);
	}
}
