/*
 * Ready when the base condition holds and health is at least 35% of maximum: 0.55 minus 0.02 times
 * 10 leaves 0.35, e.g. 35 of 100.
 */
using UnityEngine;

public class PRIVORAPossingBallAndHPCanRemovePointAICondition : PRIVORAPossingBallerOrBestDefenseBallerAICondition
{
    public override bool ready(PRIVORABaller currentBaller, DFCAI<PRIVORABaller> ai, object arg)
    {
        if (base.ready(currentBaller, ai, arg) && currentBaller.hpValue >= currentBaller.hpMaxValue * 0.55f - currentBaller.hpMaxValue * 0.02f * 10.0f)
        {
            return true;
        }
        return false;
    }

}
