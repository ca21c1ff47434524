/*
 * Face-to-face block tackle chosen when the dribble roll is 3. It reuses BlockTackle2AI's turn and
 * hands the defender's grab to BreakThroughBigGrabAI by type name.
 */
using UnityEngine;

public class BlockTackle3AI : BlockTackle2AI
{
	public BlockTackle3AI()
	{
		// BlockTackle2AI's constructor runs first, so the ratio rises by 0.1 + 0.3 = 0.4 over
		// BlockTackleAI's.
		ratio += 3f / 10f;
	}

	protected override bool think(Baller currentBaller)
	{
		return currentBaller.isDribblingThinkOK && currentBaller.blockTackleRandomNumber == 3;
	}

	protected override void exeGrab(Baller currentBaller, Baller defender)
	{
        exeActionAI(defender, typeof(BreakThroughBigGrabAI).ToString());
	}

	protected override void setParams(Baller currentBaller, Baller defender)
	{
		Vector3 point = new Vector3(currentBaller.transform.position.x, 0f, currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		currentBaller.TurnToAtOnce(point);
		// Tested after the turn, in the carrier's local space: a defender at x > 0 gets the L
		// states, and otherwise, including exactly 0, the R states.
		bool defenderOnRight = currentBaller.transform.InverseTransformPoint(defender.transform.position).x > 0f;
		param = AnimatorParam.BlockTackleFaceToFaceNew;
		stateName = defenderOnRight ? (param.stateName + "L") : (param.stateName + "R");
		delayTime = param.hitTime + param.waitingTimeWhenEnding;
		ballStateName = defenderOnRight ? "FaceToFaceNewL" : "FaceToFaceNewR";
	}
}
