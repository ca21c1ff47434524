/*
 * Ignores the base check and holds for whichever baller possesses the ball or is receiving it.
 */
using System.Runtime.CompilerServices;

public class AutoWaiXingRen : PossingBallAICondition
{
	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		return currentBaller == CoreGameManager.current.possessingBaller ||
		       currentBaller == CoreGameManager.current.receivingBaller;
	}
}
