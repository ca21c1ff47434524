using UnityEngine;

public class PRIVORACoachSkillAddSTProAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        // Fires only while the current baller's team trails.
        if (currentBaller.team.score < currentBaller.theOtherTeam.score)
        {
            return true;
        }

        return false;
    }
}
