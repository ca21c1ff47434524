/*
 * Grants the skill on any of three paths. The first is the possessor being close enough to the
 * opponents' goal in its attacking half, outside a free kick. The second is a receiver for whom
 * isSkillLongPassGoalArea holds being in the attacking half. The third is the receiver standing
 * inside the opponents' goal area.
 */
using UnityEngine;

public class PRIVORAAutoAGodHandsSkillAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        bool isScuess = false;
        float standardLength = 0.2f;
        float dis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        // The reach limit comes from the manager for the value 0.2; this distance test runs on
        // every call, before the base check.
        float len = PRIVORACoreGameManager.current.getDistanseByExpression2(currentBaller, standardLength);
        if (dis <= len)
        {
            isScuess = true;
        }

        if ((base.ready(currentBaller, ai, arg) && PRIVORACoreGameManager.current.possessingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f && isScuess) && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.FreeKick)
        {
            return true;
        }
        else if (currentBaller.isSkillLongPassGoalArea() && PRIVORACoreGameManager.current.receivingBaller == currentBaller && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0.0f)
        {
            return true;
        }
        else if (currentBaller == PRIVORACoreGameManager.current.receivingBaller && currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position) && PRIVORACoreGameManager.current.football.transform.position.y > 1.2f)
        {
            return true;
        }

        return false;
    }


}
