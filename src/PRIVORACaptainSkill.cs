/*
 * A captain skill row with attribute floats and a comma-separated buffId string. Two read-only
 * properties parse that string into ints: buffIdOneEffect for a single id, cached after the first
 * parse, and buffIds for a list, rebuilt on every read.
 */
using UnityEngine;
using System;

public class PRIVORACaptainSkill : PRIVORATableEnity
{
    /// <summary>
    /// Buff类型
    /// </summary>
    [PRIVORATableCol]
    public int type;

    [PRIVORATableCol]
    public int resId;

    /// <summary>
    /// 技能描述
    /// </summary>
    [PRIVORATableCol]
    public string memo;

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

    /// <summary>
    /// 多个之间用，隔开，为了转换方便，没有采用 int[]
    /// </summary>
    [PRIVORATableCol]
    public string buffId;

    [PRIVORATableCol]
    public string name;

    [PRIVORAIgnore]
    public int buffIdOneEffect
    {
        get
        {
            // -99 means not yet parsed. buffId must then hold one integer: "3" gives 3, while
            // "3,4" makes int.Parse throw. An empty buffId leaves the value at -99.
            if (buffId != "" && this.buffIdOneEffect_ == -99)
            {
                this.buffIdOneEffect_ = int.Parse(buffId);
            }
            return this.buffIdOneEffect_;
        }
    }

    [PRIVORAIgnore]
    public int[] buffIds
    {
        get
        {
            if (buffId != "")
            {
                string[] strArr = buffId.Split(',');
                // A trailing comma leaves an empty last piece that is dropped, so "1,2," and "1,2"
                // both give [1,2]. An empty piece anywhere else makes int.Parse throw.
                int len = strArr.Length - 1;
                if(strArr[len] != "")
                {
                    len = strArr.Length;
                }
                this.buffIds_ = new int[len];
                for (int i = 0; i < len; i++)
                {
                    this.buffIds_[i] = int.Parse(strArr[i]);
                }
            }
            // When buffId is empty, this returns the last parsed array, or null if nothing has
            // been parsed yet.
            return this.buffIds_;
        }
    }

    [PRIVORAIgnore]
    private int buffIdOneEffect_ = -99;
    
    [PRIVORAIgnore]
    private int[] buffIds_;
}
