/*
 * Table row, on top of BaseTipData, holding type and extra columns.
 */
using System;
using UnityEngine;

[Serializable]
public class CardMatchProperty : BaseTipData
{

    [CCTableCol]
    public int type;
    [CCTableCol]
    public int extra;
}
