/*
 * Hands the decision straight to PossingBallAICondition.ready and adds no check of its own.
 */
using System.Runtime.CompilerServices;

public class AutoKuangFengAICondition : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
