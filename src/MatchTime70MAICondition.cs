/// <summary>
/// Once-limited trigger that becomes ready after the game-clock elapsed time passes 70 minutes.
/// </summary>
public class MatchTime70MAICondition : TriggerAICondition
{
    public override bool executeOnceLimit()
    {
        return true;
    }

    /// <summary>
    /// The threshold is 70 * 60 = 4200, and the comparison is strict, so exactly 4200 is not yet
    /// ready.
    /// </summary>
    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        // 判断比赛时间是否大于 70分钟
        return CoreGameManager.current.matchElapsedTimeByGame > 70 * 60;
    }
}
