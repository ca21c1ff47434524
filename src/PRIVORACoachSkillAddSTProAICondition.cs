using UnityEngine;

public class PRIVORACoachSkillAddSTProAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        // Fires only while teamA trails; the current baller's team is not consulted.
        if (PRIVORACoreGameManager.current.teamA.score < PRIVORACoreGameManager.current.teamB.score)
        {
            return true;
        }

        return false;
    }
}
