/*
 * An equipment item with table attribute values, a per-level bonus and server data in extra.
 * getFriendlyAttributeText builds one line for each positive attribute, adding the level bonus and
 * any random bonus. getMaxAttribute builds a parallel list of 0 or 1 flags that mark random
 * bonuses at or above the club's maximum. Both walk PRIVORACardBase.AttributeNames and read each
 * value with getValue by that name.
 */
using UnityEngine;
using System.Text;

public class PRIVORAFreeArmor : PRIVORAItem
{
    public PRIVORAFreeArmor()
    {
        // Both type tags are set to PRIVORAFreeArmor; itemType has a protected setter, so only
        // this class hierarchy can change it.
        this.type = PRIVORAClassType.PRIVORAFreeArmor;
        this.itemType = PRIVORAClassType.PRIVORAFreeArmor;
    }

    [PRIVORAIgnore]
    public string extraStr;
    [PRIVORAAsyncResponse]
    public PRIVORAFreeArmorExtra extra;
    [PRIVORAAsyncResponse]
    public int itemId = -99;
    [PRIVORAAsyncResponse]
    public PRIVORAClassType itemType { get; protected set; }

    [PRIVORATableCol]
    public int addBuff;  //每级加成多少属性
    [PRIVORATableCol]
    public int addExp;   // 每级提供经验
    [PRIVORATableCol]
    public int armorType; //装备类型

    [PRIVORATableCol]
    public float energy;
    [PRIVORATableCol]
    public float speed;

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

    public string getFriendlyAttributeText()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        int addBuffLevel = 0;
        // Level 1 adds nothing, and each level above it adds addBuff; for example, level 3 with
        // addBuff 5 adds 10 to every shown attribute.
        if (this.extra != null && this.extra.level > 1)
        {
            addBuffLevel = (this.extra.level - 1) * this.addBuff;
        }

        for (int i = 0; i < PRIVORACardBase.AttributeNames.Length; i++)
        {
            // The value is truncated to int, so 0.9 becomes 0 and the attribute is skipped;
            // AttributeFriendlyNames has to line up with AttributeNames by index for the labels to
            // be right.
            int property = (int)this.getValue<float>(PRIVORACardBase.AttributeNames[i]);
            if (property > 0)
            {
                // Without extra there is no level or random data, so only the base value is shown.
                if (this.extra == null)
                {
                    sb.AppendLine(string.Format("{0} +{1}",
                        DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]),
                        property));
                }
                else
                {
                    if (this.extra.randomAttrs == null)
                    {
                        sb.AppendLine(string.Format("{0} +{1}",
                        DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]),
                        property+ addBuffLevel));
                    }
                    else
                    {
                        // A positive random roll is shown in brackets after the total; for
                        // example, base 20 with a level bonus of 10 and a roll of 4 prints
                        // +30(+4).
                        int random = (int)this.extra.randomAttrs.getValue<float>(PRIVORACardBase.AttributeNames[i]);
                        if (random > 0)
                        {
                            sb.AppendLine(string.Format("{0} +{1}(+{2})",
                            DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]),
                            property + addBuffLevel,
                            random));
                        }
                        else
                        {
                            sb.AppendLine(string.Format("{0} +{1}",
                            DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]),
                            property + addBuffLevel));
                        }

                    }
                }                  
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Returns one 1 or 0 line per positive attribute, where 1 means extra and its randomAttrs
    /// exist and the truncated roll reaches freeArmorRandomAttrMax. Rows use the same filter and
    /// order as getFriendlyAttributeText, so line k here flags line k there.
    /// </summary>
    public string getMaxAttribute()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < PRIVORACardBase.AttributeNames.Length; i++)
        {
            int attr = (int)this.getValue<float>(PRIVORACardBase.AttributeNames[i]);
            if (attr > 0)
            {
                if (this.extra == null)
                {
                    sb.AppendLine("0");
                }
                else
                {
                    if (this.extra.randomAttrs == null)
                    {
                        sb.AppendLine("0");
                    }
                    else
                    {
                        int random = (int)this.extra.randomAttrs.getValue<float>(PRIVORACardBase.AttributeNames[i]);
                        if (random >= DFCGM.current.PRIVORAPlayerClub.freeArmorRandomAttrMax)
                        {
                            sb.AppendLine("1");
                        }
                        else
                        {
                            sb.AppendLine("0");
                        }
                    }
                }
            }
        }
        return sb.ToString();
    }

    public PRIVORAFreeArmor ShallowCopy()
    {
        // MemberwiseClone copies fields one by one, so the copy shares the same extra object with
        // the original, and through it the same randomAttrs.
        return (PRIVORAFreeArmor)this.MemberwiseClone();
    }
}
