/// <summary>
/// Trigger condition whose ready override reports false regardless of its inputs.
/// </summary>
public class GoalKeeperImproveAbilityAfterGoalAICondition : TriggerAICondition
{
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        return false;
    }
}
