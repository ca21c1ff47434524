/*
 * Base possession check, plus z times attackForward.z above zero, so z 0 fails.
 */
using System.Runtime.CompilerServices;

public class PossingBallAndInOtherFieldAICondition : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg) &&
		       currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f;
	}
}
