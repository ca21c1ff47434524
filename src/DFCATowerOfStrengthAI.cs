using DG.Tweening;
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
