/*
 * Table row for one team-draw attribute effect: an effect type and value, a target code, an
 * attribute type, and a float amount for each player attribute from header through energy.
 */
using UnityEngine;

public class DrawLotsProperty : CCTableEnity
{
    //球队抽卡属性效果表

    [CCTableCol]
    public DrawLotsPropertyEffectType effectType;

    /// <summary>
    /// Kept as raw text; this class never parses it.
    /// </summary>
    [CCTableCol]
    public string effectValue;

    [CCTableCol]
    public int target; //0：个人，10：队内直属单体，20：直属整体，21：队外直属整体

    [CCTableCol]
    public AttributeType attributeType;

    [CCTableCol]
    public float header;

    [CCTableCol]
    public float shootStrength;

    [CCTableCol]
    public float shoot;

    [CCTableCol]
    public float passBall;

    [CCTableCol]
    public float dribbling;

    [CCTableCol]
    public float spot;

    [CCTableCol]
    public float compete;

    [CCTableCol]
    public float tackle;

    [CCTableCol]
    public float catchSaves;

    [CCTableCol]
    public float kickOff;

    [CCTableCol]
    public float speed;

    [CCTableCol]
    public float energy;

    [CCTableCol]
    public string meno;
}
