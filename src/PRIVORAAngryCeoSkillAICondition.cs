/*
 * Lets the AI fire this skill when the base tap check passes and the baller, holding or last
 * holding the ball, is in its attacking half outside a free kick.
 */
using UnityEngine;

public class PRIVORAAngryCeoSkillAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        if (base.ready(currentBaller, ai, arg))
        {
            if (PRIVORACoreGameManager.current.possessingBaller == currentBaller || PRIVORACoreGameManager.current.lastHoldingBaller == currentBaller)
            {
                // A positive product means the baller is on the side the team attacks.
                if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f)
                {
                    if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.FreeKick)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
