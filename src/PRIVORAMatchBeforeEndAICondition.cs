/// <summary>
/// A trigger condition whose ready method always returns false, so it never becomes ready.
/// </summary>
public class PRIVORAMatchBeforeEndAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
