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
/// Variant of PRIVORAAirRaidWarningAI whose trigger ratio is 0.11 above its base.
/// </summary>
public class PRIVORAAirInterceptAI : PRIVORAAirRaidWarningAI
{
    #region Constructors

    public PRIVORAAirInterceptAI()
    {
        ratio += 0.11f;
    }
    #endregion
}
