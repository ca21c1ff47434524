/// <summary>
/// 回放面板的结束方式 (the end state a match title is shown with).
/// </summary>
public static class ReplayPanel
{
    public enum ReplayEndStatus
    {
        None,
        // 没有开球, 返回
        NoKickBallBack,
    }
}
