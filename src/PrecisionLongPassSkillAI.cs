/*
 * Long-pass skill with highest-higher priority, colour button 3 and initiative type. Its think
 * always returns false, so it never selects itself.
 */
using UnityEngine;

public class PrecisionLongPassSkillAI : PassAI
{
    protected float height_;

    public PrecisionLongPassSkillAI()
    {
        ratio = 0.2123f;
        level = 100;
        param = AnimatorParam.LongpassNew;
        priority = AIPriority.HighesetHigher;
        colorButton = 3;
        type = AIType.Initiative;
        L = "LongpassNewL";
        R = "LongpassNewR";
    }

    protected override bool think(Baller baller)
    {
        return false;
    }
}
