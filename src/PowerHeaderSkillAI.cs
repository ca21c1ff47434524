/*
 * Heading-shot skill that only adds 0.313 to the inherited ratio.
 */
using UnityEngine;

public class PowerHeaderSkillAI : HeadingShootSkillAI
{
    public PowerHeaderSkillAI()
    {
        ratio += 0.313f;
    }
}
