///
/// 下半场
///
/// @HotFix: 是否45开球
///
public class PRIVORASecondHalfAICondition : PRIVORATriggerAICondition
{
    public override bool executeOnceLimit()
    {
        return true;
    }

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, System.Object arg)
    {
        // Both checks must hold: the match must be in KickOff state and matchElapsedTime must
        // equal exactly 45, so a value such as 45.01 fails.
        bool result = PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.KickOff
                        && PRIVORACoreGameManager.current.matchElapsedTime == 45f;

        if (result) //下半场45开球
        {
            // A side effect inside the check: each ready call that returns true deducts 5 from the
            // other team's cumulative score.
            currentBaller.theOtherTeam.autoDeductionTeamCumulativeScore(5f);
        }

        return result;
    }
}
