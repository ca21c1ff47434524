/*
 * Sets up a curve-shot variant with its own level, ratio, shoot animation states and ball flight
 * effect id. It shows skill effect 2301 on the baller.
 */
using UnityEngine;

public class PRIVORAFallenLeavesAI : PRIVORACurveOfACrescentMoonAI
{
	public PRIVORAFallenLeavesAI()
		: base()
	{
		level = 200;
		ratio = 0.112f;
		type = DFCAIType.Initiative;
		leftShootAnimName = "ShootWhileL";
		rightShootAnimName = "ShootWhileR";
		ballFlyFxid = "2302";
	}


	protected override GameObject getFX(PRIVORABaller currentBaller, bool left)
	{

		return PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 2301);
	}
}
