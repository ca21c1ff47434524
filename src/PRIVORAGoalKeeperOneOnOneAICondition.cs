/// <summary>
/// A trigger condition whose ready method always answers false, so it never fires.
/// </summary>
public class PRIVORAGoalKeeperOneOnOneAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
