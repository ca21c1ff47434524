/*
 * Same shape as PRIVORACardMatchProperty: tip data plus integer type and extra.
 */
using System;
using UnityEngine;

[Serializable]
public class PRIVORACardMatchPropertyEnergyCoefficient : PRIVORABaseTipData {
    [PRIVORATableCol]
    public int type;
    [PRIVORATableCol]
    public int extra;
}
