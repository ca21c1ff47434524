/*
 * Table row for a formation attribute effect. It holds float amounts for each attribute and an
 * effectValue string that formationPropertyNeedIds parses into integer ids on demand.
 */
using System;

public class FormationProperty:CCTableEnity
{
    [CCTableCol]
    public int typeId;

    [CCTableCol]
    public FormationPropertyEffectType effectType;

    [CCTableCol]
    public string effectValue;

    [CCTableCol]
    public int target;//0：个人，10：队内单体（按站位），20：队内整体

    [CCTableCol]
    public AttributeType attributeType;

    [CCTableCol]
    public float header; //头部攻击力

    [CCTableCol]
    public float shootStrength; //射门力量

    [CCTableCol]
    public float shoot; //正脚射门

    [CCTableCol]
    public float passBall; //传球能力

    [CCTableCol]
    public float dribbling; //带球能力

    [CCTableCol]
    public float spot; //盯防能力

    [CCTableCol]
    public float compete; //争抢能力

    [CCTableCol]
    public float tackle; //铲球能力

    [CCTableCol]
    public float catchSaves; //接球能力

    [CCTableCol]
    public float kickOff; //发球能力

    [CCTableCol]
    public float speed; //速度

    [CCTableCol]
    public float energy; //体力

    [CCTableCol]
    public string memo;

    private int[] formationPropertyNeedIds_;

    [CCIgnore]
    public int[] formationPropertyNeedIds {
        get {
            // An empty cached array also triggers parsing, so a value that yields no ids is parsed
            // again on every access.
            if (formationPropertyNeedIds_ == null || formationPropertyNeedIds_.Length == 0) {
                // A single trailing comma is dropped: "3,5," splits into three parts with the last
                // empty, giving [3, 5], and "3,5" gives the same result. An empty effectValue
                // gives an empty array, and any other empty or non-numeric part makes int.Parse
                // throw.
                var v = effectValue.Split (',');
                var count = v.Length - 1;
                if (v [count] != "") {
                    count = v.Length;
                }
                formationPropertyNeedIds_ = new int[count];
                for (var i = 0; i < count; i++) {
                    formationPropertyNeedIds_ [i] = int.Parse (v [i]);
                }
            }
            return formationPropertyNeedIds_;
        }
    }
}
