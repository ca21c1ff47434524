/*
 * Lets the coach skill fire only while play is in the CornerKick or CornerKickNext state, whatever
 * the baller.
 */
using UnityEngine;

public class PRIVORACoachSkillCornerAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.CornerKick || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.CornerKickNext)
        {
			return true;
        }

        return false;
    }
 
}
