/*
 * Sets up a curve-shot variant with its own level, ratio, shoot animation states and ball flight
 * effect id. It shows skill effect 3101 on the baller.
 */
using UnityEngine;

public class PRIVORAElevatorBallAI : PRIVORACurveOfACrescentMoonAI
{

    public PRIVORAElevatorBallAI()
		: base()
	{
		level = 200;
		ratio = 0.1119f;
		type = DFCAIType.Initiative;
		leftShootAnimName = "ShootWhileL";
		rightShootAnimName = "ShootWhileR";
		ballFlyFxid = "3102";
	}


	protected override GameObject getFX(PRIVORABaller currentBaller, bool left)
	{

		return PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 3101);
	}
}
