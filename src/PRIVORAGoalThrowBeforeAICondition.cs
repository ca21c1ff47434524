/// <summary>
/// A trigger condition whose ready check always returns false, so it never becomes ready.
/// </summary>
public class PRIVORAGoalThrowBeforeAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
