/// <summary>
/// Tap condition whose ready check always passes, ignoring the baller, the AI and the argument.
/// </summary>
public class PRIVORAAnyPossingBallAICondition : PRIVORATapAICondition
{
	public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
	{
		return true;
	}
}
