/*
 * Lets the AI fire during a corner kick for whoever last held the ball, or during a free kick for
 * an attacking-team baller in a band of the attacking half.
 */
using UnityEngine;

public class PRIVORABeckhamTrajectoryAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        // The corner path returns before the base check, so that check is skipped there.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.CornerKick || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.CornerKickNext)
        {
            if (PRIVORACoreGameManager.current.lastHoldingBaller == currentBaller)
            {
                return true;
            }
        }
        var isInAttackRegion = false;
        // The band is 0 < z·attackForward.z < 36; e.g. z = -20 with attackForward.z = -1 gives 20,
        // which is inside.
        if ((currentBaller.transform.position.z * currentBaller.team.attackForward.z) < 36.0f && (currentBaller.transform.position.z * currentBaller.team.attackForward.z) > 0.0f)
        {
            isInAttackRegion = true;
        }

        bool isScuess = (base.ready(currentBaller, ai, arg) && currentBaller.team == PRIVORACoreGameManager.current.currentAttackingTeam) && isInAttackRegion && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick;

        return isScuess;
    }


}
