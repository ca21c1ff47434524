using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using MhLibrary;
using UnityEngine;

/// <summary>
/// Headed shot skill that only raises the inherited trigger ratio by 0.311.
/// </summary>
public class PRIVORAAirBombSkillAI : PRIVORAHeadingShootSkillAI
{
    #region Constructors

    public PRIVORAAirBombSkillAI()
    {
        ratio += 0.311f;
    }
    #endregion
}
