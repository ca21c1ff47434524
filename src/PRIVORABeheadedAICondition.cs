/// <summary>
/// A trigger condition that never reports ready, because ready returns false for any baller, AI or
/// argument.
/// </summary>
public class PRIVORABeheadedAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
