/*
 * Block-tackle variant that fires when the dribble roll is 5 and ratio has gained 0.5. It sends a
 * defender grab to PRIVORABreakThroughBigGrabAI and picks the BlockTackle5 player and ball
 * animations.
 */
using UnityEngine;

public class PRIVORABlockTackle5AI : PRIVORABlockTackle2AI {
	public PRIVORABlockTackle5AI() {
		ratio += 0.5f;
	}
	
	protected override bool think(PRIVORABaller currentBaller) {
		return currentBaller.isDribblingThinkOK && currentBaller.blockTackleRandomNumber == 5;
	}
	
	protected override void exeGrab(PRIVORABaller currentBaller, PRIVORABaller defender) {
		exeActionAI(defender, typeof(PRIVORABreakThroughBigGrabAI).ToString());
	}
	
	protected override void setParams(PRIVORABaller currentBaller, PRIVORABaller defender) {
		Vector3 target = new Vector3(currentBaller.transform.position.x, 0, currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		currentBaller.TurnToAtOnce(target);

		// A positive local x puts the defender on the player's right, which selects the L
		// animation and L ball state; delayTime is hit time plus end wait.
		bool isDefenderRight = currentBaller.transform.InverseTransformPoint(defender.transform.position).x > 0;
		param = PRIVORAAnimatorParam.BlockTackle5;
		stateName = isDefenderRight ? param.stateName + "L" : param.stateName + "R";
		delayTime = param.hitTime + param.waitingTimeWhenEnding;
		ballStateName = isDefenderRight ? "BlockTackle5L" : "BlockTackle5R";
	}
	
}
