/*
 * Long-ball skill AI whose only change is a ratio of 0.11172.
 */
using IFix;

public class PRIVORAMoDiSkillAI:PRIVORALongBallSkillAI {    public PRIVORAMoDiSkillAI()
    {
        ratio = 0.11172f;
    }}
