/*
 * Serializable tip-data row adding integer type and extra columns.
 */
using System;
using UnityEngine;

[Serializable]
public class PRIVORACardMatchProperty : PRIVORABaseTipData {
    [PRIVORATableCol]
    public int type;
    [PRIVORATableCol]
    public int extra;
}
