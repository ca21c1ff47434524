/*
 * Block tackle chosen when the dribble roll is 5. It reuses BlockTackle2AI's turn and sends the
 * defender's grab to BreakThroughBigGrabAI.
 */
using UnityEngine;

public class BlockTackle5AI : BlockTackle2AI
{
	public BlockTackle5AI()
	{
		// Added after BlockTackle2AI's 0.1, so the ratio rises by 0.6 over BlockTackleAI's.
		ratio += 5f / 10f;
	}

	protected override bool think(Baller currentBaller)
	{
		return currentBaller.isDribblingThinkOK && currentBaller.blockTackleRandomNumber == 5;
	}

	protected override void exeGrab(Baller currentBaller, Baller defender)
	{
        exeActionAI(defender, typeof(BreakThroughBigGrabAI).ToString());
	}

	protected override void setParams(Baller currentBaller, Baller defender)
	{
		Vector3 point = new Vector3(currentBaller.transform.position.x, 0f, currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		currentBaller.TurnToAtOnce(point);
		// Side is read after the turn, in local space: a defender at x > 0 selects the L state and
		// ball state, and otherwise the R ones.
		bool defenderOnRight = currentBaller.transform.InverseTransformPoint(defender.transform.position).x > 0f;
		param = AnimatorParam.BlockTackle5;
		stateName = defenderOnRight ? (param.stateName + "L") : (param.stateName + "R");
		delayTime = param.hitTime + param.waitingTimeWhenEnding;
		ballStateName = defenderOnRight ? "BlockTackle5L" : "BlockTackle5R";
	}
}
