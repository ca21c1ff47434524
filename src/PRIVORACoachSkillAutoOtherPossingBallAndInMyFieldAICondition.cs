/*
 * Ready when the last ball holder belongs to the opposing team and stands in the half that team
 * attacks; the null check makes a missing holder return false.
 */
using UnityEngine;

public class PRIVORACoachSkillAutoOtherPossingBallAndInMyFieldAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return PRIVORACoreGameManager.current.lastHoldingBaller != null && PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam && PRIVORACoreGameManager.current.lastHoldingBaller.transform.position.z * PRIVORACoreGameManager.current.lastHoldingBaller.team.attackForward.z > 0.0f;
    }
}
