/*
 * Heading-shoot skill that only adds 0.3121 to the inherited ratio.
 */
using UnityEngine;

public class PRIVORAViolentHeaderSkillAI : PRIVORAHeadingShootSkillAI
{
    public PRIVORAViolentHeaderSkillAI()
    {
        ratio += 0.3121f;
    }
}
