/*
 * Heading-shoot skill AI whose ratio is 0.311 above its base's.
 */
using DG.Tweening;
using UnityEngine;

public class PRIVORAAirBombSkillAI : PRIVORAHeadingShootSkillAI
{
    #region Constructors

    public PRIVORAAirBombSkillAI()
    {
        ratio += 0.311f;
    }
    #endregion
}
