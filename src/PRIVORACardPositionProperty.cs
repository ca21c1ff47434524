/*
 * Describes a position property row: a name, quality and resource ids, and up to five
 * PRIVORACardPostion values. It also holds one float per match attribute, an attribute type and
 * the text column meno.
 */
using UnityEngine;

public class PRIVORACardPositionProperty : PRIVORATableEnity {
    [PRIVORATableCol]
    public string name;
    [PRIVORATableCol]
    public int qualityId;
    [PRIVORATableCol]
    public int resId;

    [PRIVORATableCol]
    public PRIVORACardPostion cardPosition1;
    [PRIVORATableCol]
    public PRIVORACardPostion cardPosition2;
    [PRIVORATableCol]
    public PRIVORACardPostion cardPosition3;
    [PRIVORATableCol]
    public PRIVORACardPostion cardPosition4;
    [PRIVORATableCol]
    public PRIVORACardPostion cardPosition5;

    [PRIVORATableCol]
    public float header;
    [PRIVORATableCol]
    public float shootStrength;
    [PRIVORATableCol]
    public float shoot;
    [PRIVORATableCol]
    public float passBall;
    [PRIVORATableCol]
    public float dribbling;
    [PRIVORATableCol]
    public float spot;
    [PRIVORATableCol]
    public float compete;
    [PRIVORATableCol]
    public float tackle;
    [PRIVORATableCol]
    public float catchSaves;
    [PRIVORATableCol]
    public float kickOff;
    [PRIVORATableCol]
    public float speed;
    [PRIVORATableCol]
    public float energy;

    [PRIVORATableCol]
    public PRIVORAAttributeType attributeType;

    [PRIVORATableCol]
    public string meno;

    /// <summary>
    /// Carries PRIVORAIgnore instead of PRIVORATableCol; nothing here assigns it, so it is null
    /// unless a caller sets it.
    /// </summary>
    [PRIVORAIgnore]
    public int[] formationPropertyNeedIds;
}
