/// <summary>
/// A trigger condition that is never ready, because ready returns false for any baller, AI or
/// argument.
/// </summary>
public class PRIVORAGoalKeeperImproveAbilityAfterGoalAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
