using System;

using UnityEngine;

/// <summary>
/// Equipment row. Its stat columns are matched by name against PRIVORACardBase.AttributeNames in
/// getFriendlyAttributeText.
/// </summary>
public class PRIVORACoreGameArmor : PRIVORAItem
{
    /// <summary>
    /// Chooses how the stat values are shown. Value displays "+5", Percent displays "+5%".
    /// </summary>
    [PRIVORATableColAttribute] 
    public PRIVORAAttributeType attributeType;
    
    /// <summary>
    /// 装备类型
    /// </summary>
    [PRIVORATableColAttribute]
    public int itemType;

    /// <summary>
    /// 耐力
    /// </summary>
    [PRIVORATableColAttribute]
    public float energy;

    /// <summary>
    /// 速度
    /// </summary>
    [PRIVORATableColAttribute]
    public float speed;

    /// <summary>
    /// 头球
    /// </summary>
    [PRIVORATableColAttribute]
    public float header;

    /// <summary>
    /// 射门力量
    /// </summary>
    [PRIVORATableColAttribute]
    public float shootStrength;

    /// <summary>
    /// 射门
    /// </summary>
    [PRIVORATableColAttribute]
    public float shoot;

    /// <summary>
    /// 传球
    /// </summary>
    [PRIVORATableColAttribute]
    public float passBall;

    /// <summary>
    /// 盘带
    /// </summary>
    [PRIVORATableColAttribute]
    public float dribbling;

    /// <summary>
    /// 站位
    /// </summary>
    [PRIVORATableColAttribute]
    public float spot;

    /// <summary>
    /// 争抢
    /// </summary>
    [PRIVORATableColAttribute]
    public float compete;

    /// <summary>
    /// 铲截
    /// </summary>
    [PRIVORATableColAttribute]
    public float tackle;

    /// <summary>
    /// 守门扑接
    /// </summary>
    [PRIVORATableColAttribute]
    public float catchSaves;

    /// <summary>
    /// 开球
    /// </summary>
    [PRIVORATableColAttribute]
    public float kickOff;

    /// <summary>
    /// 百分比回复
    /// </summary>
    [PRIVORATableColAttribute]
    public float recoverPer;

    //Skill_Rec表中的识别号
    [PRIVORATableColAttribute]
    public int skillId;

    //羁绊ID
    [PRIVORATableColAttribute]
    public int fetterId;


    /// <summary>
    /// 适合位置
    /// </summary>
    [PRIVORATableColAttribute]
    public string cardPosition;
    /// <summary>
    /// Parsed cache for privoRaCardPostion. It is filled on the first read.
    /// </summary>
    private PRIVORACardPostion[] privoRaCardPostion_;

    /// <summary>
    /// 适合位置
    /// </summary>
    [PRIVORAIgnore]
    public PRIVORACardPostion[] privoRaCardPostion {
        get {
            // Built only once. An empty cardPosition leaves this null, so callers must handle a
            // null array.
            if (privoRaCardPostion_ == null && cardPosition != "")
            {
                string[] cps = cardPosition.Split(',');
                int len = cps.Length;
                // A trailing comma is ignored, so "1,3," gives two positions.
                if (cps[len-1] == "")
                    len = cps.Length - 1;
                privoRaCardPostion_ = new PRIVORACardPostion[len];
                for (int i = 0; i < len; i++) {
                    // Each number is cast straight to the enum. A number with no matching enum
                    // member is kept as-is, with no error.
                    privoRaCardPostion_[i] = (PRIVORACardPostion) Convert.ToInt32(cps[i]);
                }
            }
            return privoRaCardPostion_;
        }
    }

    public PRIVORACoreGameArmor() {
        this.type = PRIVORAClassType.PRIVORACoreGameArmor;
    }
    
        
    /// <summary>
    /// Builds one line per stat that is above zero. Rows whose attributeType is neither Value nor
    /// Percent produce an empty string.
    /// </summary>
    public string getFriendlyAttributeText()
    {
        System.Text.StringBuilder sbText = new System.Text.StringBuilder();
        for (int i = 0; i < PRIVORACardBase.AttributeNames.Length; i++)
        {
            // The stat is looked up by its field name and truncated to an int, so 0.9 becomes 0
            // and that line is skipped. Renaming a stat field breaks this lookup.
            int v = (int)this.getValue<float>(PRIVORACardBase.AttributeNames[i]);
            // Zero and negative values are left out of the text.
            if (v > 0)
            {
                if (this.attributeType == PRIVORAAttributeType.Value)
                    sbText.AppendLine(string.Format("{0} +{1}", DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]), v));
                else if (this.attributeType == PRIVORAAttributeType.Percent)
                    sbText.AppendLine(string.Format("{0} +{1}%", DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]), v));
            }
        }
        return sbText.ToString();
    }

}
