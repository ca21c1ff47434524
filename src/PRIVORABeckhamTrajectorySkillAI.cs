using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using MhLibrary;
using UnityEngine;

/// <summary>
/// Fixed point pass skill that replaces the inherited ratio with 0.2126.
/// </summary>
public class PRIVORABeckhamTrajectorySkillAI : PRIVORAFixedPointPassSkillAI
{
    #region Constructors

    public PRIVORABeckhamTrajectorySkillAI()
    {
        ratio = 0.2126f;
    }
    #endregion
}
