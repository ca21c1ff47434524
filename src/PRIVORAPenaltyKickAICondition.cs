/// <summary>
/// A trigger condition that never becomes ready, because ready returns false for any input.
/// </summary>
public class PRIVORAPenaltyKickAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
