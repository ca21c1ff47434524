/*
 * Back-pull block tackle chosen when the dribble roll is 2. It adds 0.1 to the ratio from
 * BlockTackleAI and turns the carrier instantly to face the opponents' goal line, keeping its own
 * x.
 */
using UnityEngine;

public class BlockTackle2AI : BlockTackleAI
{
	public BlockTackle2AI()
	{
		ratio += 1f / 10f;
	}

	protected override bool think(Baller currentBaller)
	{
		return currentBaller.isDribblingThinkOK && currentBaller.blockTackleRandomNumber == 2;
	}

	protected override void setParams(Baller currentBaller, Baller defender)
	{
		Vector3 point = new Vector3(currentBaller.transform.position.x, 0f, currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		currentBaller.TurnToAtOnce(point);
		param = AnimatorParam.BlockTacleBackPullBall;
		stateName = param.stateName;
		delayTime = param.hitTime + param.waitingTimeWhenEnding;
		ballStateName = "BackPullBall";
	}
}
