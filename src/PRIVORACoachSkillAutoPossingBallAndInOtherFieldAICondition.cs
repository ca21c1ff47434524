/*
 * Ready when the last ball holder is a teammate standing in the half his team attacks; with no
 * last holder the null check returns false.
 */
using UnityEngine;

public class PRIVORACoachSkillAutoPossingBallAndInOtherFieldAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return PRIVORACoreGameManager.current.lastHoldingBaller != null && PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.team && PRIVORACoreGameManager.current.lastHoldingBaller.transform.position.z * PRIVORACoreGameManager.current.lastHoldingBaller.team.attackForward.z > 0.0f;
    }
}
