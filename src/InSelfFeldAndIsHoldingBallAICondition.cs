/*
 * Base possession check, plus z times attackForward.z below zero, so the baller is on the side
 * away from where it attacks.
 */
using System.Runtime.CompilerServices;

public class InSelfFeldAndIsHoldingBallAICondition : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg) &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z < 0f;
	}
}
