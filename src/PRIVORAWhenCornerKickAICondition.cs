public class PRIVORAWhenCornerKickAICondition : PRIVORATriggerAICondition
{
    /// <summary>
    /// Always returns false, so corner-kick reactions never start from here.
    /// </summary>
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
