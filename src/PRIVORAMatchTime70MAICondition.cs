/// <summary>
/// This condition reports ready only when matchElapsedTimeByGame is strictly above 4200, so exactly
/// 4200 fails, and executeOnceLimit returns true.
/// </summary>
public class PRIVORAMatchTime70MAICondition : PRIVORATriggerAICondition
{
    public override bool executeOnceLimit()
    {
        return true;
    }

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return PRIVORACoreGameManager.current.matchElapsedTimeByGame > 4200f;
    }
}
