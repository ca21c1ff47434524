/*
 * Returns true from executeOnceLimit. It is ready during the first half, or during either half
 * when the baller is a goalkeeper.
 */
using UnityEngine;


public class FirstHalfAICondition : TriggerAICondition
{
	public override bool executeOnceLimit()
	{
		return true;
	}

	public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
	{
		if (currentBaller.positionType == CardPostionMini.GK)
		{
			return CoreGameManager.current.timeState == MatchTimeState.FirstHalf || CoreGameManager.current.timeState == MatchTimeState.SecondHalf;
		}
		return CoreGameManager.current.timeState == MatchTimeState.FirstHalf;
	}
}
