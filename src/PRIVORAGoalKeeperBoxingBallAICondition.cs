/// <summary>
/// A trigger condition that never fires, because its ready override always returns false.
/// </summary>
public class PRIVORAGoalKeeperBoxingBallAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
