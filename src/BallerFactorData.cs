/*
 * Serializable table row holding a baller's forward velocity range.
 */
using UnityEngine;
using System;

[Serializable]
public class BallerFactorData : CCTableEnity{
    public BallerFactorData():base(){}

    [CCTableCol] public RangeData forwardVelecityRange;
}
