/// <summary>
/// It overrides its parent's ready to return false on every call, so it never fires.
/// </summary>
public class PRIVORAInterceptFailAfterAICondition : PRIVORAInterceptAfterAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
