/// <summary>
/// A trigger condition that is never ready, because its ready override returns false
/// unconditionally.
/// </summary>
public class PRIVORAParticipateInHeaderDefenseAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
