/// <summary>
/// A trigger condition whose ready check always answers false, so it never fires.
/// </summary>
public class PRIVORAPass45DBallToGoalAreaBeforeAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
