///
/// 触发放风逻辑
///
/// @HotFix: 补丁中加入或扩展额外的触发逻辑
///
public class PRIVORADropPassAICondition : PRIVORATriggerAICondition
{
    /// <summary>
    /// Always false here, so the drop-pass condition never fires through this check.
    /// </summary>
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        return false;
    }
}
