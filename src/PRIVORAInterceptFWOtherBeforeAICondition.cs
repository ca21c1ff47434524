/// <summary>
/// It replaces the inherited ready check with a constant false, so this condition is never ready.
/// </summary>
public class PRIVORAInterceptFWOtherBeforeAICondition : PRIVORAInterceptFrontOtherBeforeAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
