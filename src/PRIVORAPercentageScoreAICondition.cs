/// 是否追分成功率
public class PRIVORAPercentageScoreAICondition : PRIVORATriggerAICondition
{
    /// <summary>
    /// Always returns false, so this condition never reports ready on any call.
    /// </summary>
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
