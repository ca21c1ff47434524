/*
 * Heading-shot skill AI that adds 0.312 to the inherited ratio.
 */
using IFix;

public class PRIVORAMountTaiShanSkillAI:PRIVORAHeadingShootSkillAI {    public PRIVORAMountTaiShanSkillAI()
    {
        ratio += 0.312f;
    }}
