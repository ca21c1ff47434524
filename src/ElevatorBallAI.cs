/*
 * Sets up the parent curving-shot skill with its own ratio, shooting states and ball-flight
 * effect, and shows effect 3101 on the baller.
 */
using UnityEngine;

public class ElevatorBallAI : CurveOfACrescentMoonAI
{
	public ElevatorBallAI()
	{
		this.level = 200;
		this.ratio = 0.1119f;
		this.type = AIType.Initiative;
		this.rqy = "ShootWhileL";
		this.rqz = "ShootWhileR";
		this.ballFlyFxid = "3102";
	}

	protected override GameObject getFX(Baller currentBaller, bool left)
	{
		return CoreGameManager.current.showSkillEffect(currentBaller.transform, 3101);
	}
}
