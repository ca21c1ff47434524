/// <summary>
/// A base for the save-ball conditions whose own ready check always returns false.
/// </summary>
public class PRIVORASaveBallBeforeAICondition : PRIVORATriggerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
