/*
 * Holds the attribute changes one fetter tier applies: the owning cardFetterId, an attribute type,
 * and one float per match attribute from header through energy. PRIVORACardFetter loads these rows
 * by id through its fetterN attribute getters.
 */
using UnityEngine;

public class PRIVORACardFetterAttribute : PRIVORATableEnity {

    [PRIVORATableCol]
    public int cardFetterId;
    [PRIVORATableCol]
    public PRIVORAAttributeType attributeType;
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
}
