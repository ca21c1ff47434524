/// 是否可以盘带抽离对方队员身上的debuff
public class PRIVORADribbleRemoveDebuffAICondition : PRIVORATriggerAICondition
{
    /// <summary>
    /// Returns false on every call, so this condition never reports ready, whatever the arguments.
    /// </summary>
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
