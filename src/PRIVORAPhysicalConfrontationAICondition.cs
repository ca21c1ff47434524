/// <summary>
/// A trigger condition whose ready override returns false every time, so it never fires.
/// </summary>
public class PRIVORAPhysicalConfrontationAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
