/*
 * Repeats the settings and effect of the fallen-leaves skill it extends. Only the ratio, 0.11201,
 * differs.
 */
using UnityEngine;

public class PRIVORAFallenLeavesTeamSkillAI : PRIVORAFallenLeavesAI
{
	public PRIVORAFallenLeavesTeamSkillAI()
		: base()
	{
		level = 200;
		ratio = 0.11201f;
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
