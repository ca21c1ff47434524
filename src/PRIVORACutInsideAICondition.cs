/// <summary>
/// A trigger condition that is never ready, because its ready override returns false every time.
/// </summary>
public class PRIVORACutInsideAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
