using UnityEngine;

public class PRIVORACoachSkillAddGKProAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        // Fires only while teamA leads; a draw never fires.
        if (PRIVORACoreGameManager.current.teamA.score > PRIVORACoreGameManager.current.teamB.score)
        {
            return true;
        }

        return false;
    }
}
