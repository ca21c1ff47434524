/*
 * Serializable jersey row adding a type and quality id to group data.
 */
using UnityEngine;
using System;

[Serializable]
public class PRIVORACardJersey : PRIVORAGroupBaseData {
    [PRIVORATableCol]
    public PRIVORACardJerseyType type;
    [PRIVORATableCol]
    public int qualityId;
}
