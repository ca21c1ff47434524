/// <summary>
/// This corner-kick trigger condition never fires, because ready always returns false.
/// </summary>
public class PRIVORACurrentBallerCornerKickAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
