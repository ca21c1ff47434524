/// <summary>
/// A base for several intercept conditions whose own ready check always returns false.
/// </summary>
public class PRIVORAInterceptOtherBeforeAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
