/// <summary>
/// A trigger condition that never fires, because ready returns false regardless of its arguments.
/// </summary>
public class PRIVORAHas3BallersWhenOtherPassAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
