/// <summary>
/// A trigger condition whose ready override returns false every time, so it is never ready.
/// </summary>
public class PRIVORAHeadingShootAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
