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
/// Holding shot skill with its own level and trigger ratio.
/// </summary>
public class PRIVORAAnInspiredPassageAI : PRIVORAShootWhileHoldingAI
{
    #region Constructors

    public PRIVORAAnInspiredPassageAI()
    {
        level = 200;
        ratio = 0.1118f;
        type = DFCAIType.Initiative;
    }
    #endregion
}
