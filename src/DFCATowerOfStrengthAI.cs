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
/// Header defence variant whose ratio is 0.12 above PRIVORAAirRaidWarningAI's.
/// </summary>
public class DFCATowerOfStrengthAI : PRIVORAAirRaidWarningAI
{
    #region Constructors

    public DFCATowerOfStrengthAI()
    {
        ratio += 0.12f;
    }
    #endregion
}
