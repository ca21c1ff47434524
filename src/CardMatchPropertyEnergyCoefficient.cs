/*
 * Table row, on top of BaseTipData, read from its type and extra columns.
 */
using System;
using UnityEngine;

[Serializable]
public class CardMatchPropertyEnergyCoefficient : BaseTipData
{

    [CCTableCol]
    public int type;
    [CCTableCol]
    public int extra;

}
