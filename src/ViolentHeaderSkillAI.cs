/*
 * Reuses the heading shot skill unchanged apart from a raised ratio.
 */
using UnityEngine;

public class ViolentHeaderSkillAI : HeadingShootSkillAI
{
    public ViolentHeaderSkillAI()
    {
        ratio += 0.3121f;//速度50
    }
}
