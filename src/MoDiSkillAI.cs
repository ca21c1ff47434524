/*
 * Long-ball skill that differs from its base only by its ratio.
 */
using UnityEngine;

public class MoDiSkillAI : LongBallSkillAI
{
    public MoDiSkillAI()
    {
        this.ratio = 0.11172f;
    }
}
