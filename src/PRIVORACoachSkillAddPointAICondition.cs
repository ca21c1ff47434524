/*
 * Places no condition on the coach skill: ready returns true whatever its arguments.
 */
using UnityEngine;

public class PRIVORACoachSkillAddPointAICondition : PRIVORATapAICondition
{

    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        return true;
    }

}
