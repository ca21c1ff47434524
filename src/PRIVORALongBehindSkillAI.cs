/*
 * Same long-ball skill as its base, with a different trigger ratio.
 */
using UnityEngine;


public class PRIVORALongBehindSkillAI : PRIVORALongBallSkillAI
{
    public PRIVORALongBehindSkillAI() : base()
    {
        ratio = 0.11171f;
    }
}
