/// <summary>
/// A trigger condition that never fires, because ready returns false on every call.
/// </summary>
public class PRIVORALostBallAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
