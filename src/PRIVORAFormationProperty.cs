/*
 * One formation property row: an effect type, a raw effectValue string, a target, an attribute
 * type and per-attribute float values. formationPropertyNeedIds parses effectValue as a
 * comma-separated id list and keeps the result.
 */
using System;
using UnityEngine;

public class PRIVORAFormationProperty : PRIVORATableEnity
{
    [PRIVORATableCol]
    public int typeId;
    [PRIVORATableCol]
    public PRIVORAFormationPropertyEffectType effectType;
    [PRIVORATableCol]
    public string effectValue;
    [PRIVORATableCol]
    public int target;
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
    [PRIVORATableCol]
    public string memo;

    int[] formationPropertyNeedIds_;

    [PRIVORAIgnore]
    public int[] formationPropertyNeedIds
    {
        get
        {
            // The cache is refilled when it is null or empty, so an effectValue that parses to no
            // ids is parsed again on each read.
            if (this.formationPropertyNeedIds_ == null ||
                this.formationPropertyNeedIds_.Length == 0)
            {
                string[] idArr = effectValue.Split(new char[] { ',' });
                // A trailing comma leaves an empty last piece, which is dropped: 3,5, splits into
                // three pieces and yields [3, 5], while 3,5 keeps both of its pieces.
                int length = idArr.Length - 1;
                if (idArr[length] != "")
                {
                    length = idArr.Length;
                }
                this.formationPropertyNeedIds_ = new int[length];
                for (int i = 0; i < length; i++)
                {
                    this.formationPropertyNeedIds_[i] = int.Parse(idArr[i]);
                }
            }
            return this.formationPropertyNeedIds_;
        }
    }
}
