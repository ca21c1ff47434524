/// <summary>
/// A trigger condition whose ready override always returns false, so it never fires.
/// </summary>
public class PRIVORAGoalKeeperAttackKickAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
