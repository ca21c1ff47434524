/*
 * Fixed-point pass skill AI that replaces its base's ratio with 0.2126.
 */
using DG.Tweening;
using UnityEngine;

public class PRIVORABeckhamTrajectorySkillAI : PRIVORAFixedPointPassSkillAI
{
    #region Constructors

    public PRIVORABeckhamTrajectorySkillAI()
    {
        ratio = 0.2126f;
    }
    #endregion
}
