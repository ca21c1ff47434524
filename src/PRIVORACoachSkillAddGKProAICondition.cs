using UnityEngine;

public class PRIVORACoachSkillAddGKProAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        // Fires only while the current baller's team leads; a draw never fires.
        if (currentBaller.team.score > currentBaller.theOtherTeam.score)
        {
            return true;
        }

        return false;
    }
}
