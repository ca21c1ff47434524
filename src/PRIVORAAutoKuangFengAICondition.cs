/// <summary>
/// Adds no rule of its own, so readiness is exactly the inherited check.
/// </summary>
public class PRIVORAAutoKuangFengAICondition : PRIVORAPossingBallAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		return base.ready(currentBaller, ai, arg);
	}
}
