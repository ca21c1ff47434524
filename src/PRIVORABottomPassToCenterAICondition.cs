/// <summary>
/// A trigger condition whose ready method returns false unconditionally, so it is never ready.
/// </summary>
public class PRIVORABottomPassToCenterAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false; //底线传中
    }
}
