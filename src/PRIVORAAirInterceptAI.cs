using DG.Tweening;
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
