/// <summary>
/// Once-limited trigger that is ready at kick-off when elapsed time equals 45, and then charges the
/// opposing team 5.
/// </summary>
public class SecondHalfAICondition : TriggerAICondition
{
    public override bool executeOnceLimit()
    {
        return true;
    }

    public override bool ready(Baller currentBaller, AI<Baller> ai, object arg)
    {
        var ret = CoreGameManager.current.matchState == MatchState.KickOff
               && CoreGameManager.current.matchElapsedTime == 45;

        if (ret)
        {
            // The deduction is a side effect inside ready, so it runs on every call that returns
            // true.
            currentBaller.theOtherTeam.autoDeductionTeamCumulativeScore(5);
        }

        return ret;
    }
}
