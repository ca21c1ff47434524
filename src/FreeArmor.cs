/*
 * Describes a free armor and turns its attributes into display text. Table columns give the base
 * value of each attribute, the per-level bonus and the experience it provides, and extra holds the
 * server-side level and random attributes. getFriendlyAttributeText and getMaxAttribute walk
 * CardBase.AttributeNames in the same order and skip the same non-positive base values, so line n
 * of one matches line n of the other. ShallowCopy keeps the same extra reference.
 */
using UnityEngine;
using System.Text;

public class FreeArmor : Item
{
    public FreeArmor()
    {
        this.type = ClassType.FreeArmor;
        this.itemType = ClassType.FreeArmor;
    }

    [CCAsyncResponse]
    public FreeArmorExtra extra;
    [CCAsyncResponse]
    public int itemId = -99;
    [CCAsyncResponse]
    public ClassType itemType { get; protected set; }

    [CCTableCol]
    public int addBuff;  //每级加成多少属性
    [CCTableCol]
    public int addExp;   // 每级提供经验
    [CCTableCol]
    public int armorType; //装备类型

    [CCTableCol]
    public float energy;
    [CCTableCol]
    public float speed;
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

    /// <summary>
    /// One line per positive base attribute, e.g. "速度 +12(+3)": the base plus the level bonus, and
    /// the random bonus in brackets when above 0.
    /// </summary>
    public string getFriendlyAttributeText()
    {
        StringBuilder sb = new StringBuilder();

        int addBuffLevel = 0;
        // Level 1 or a missing extra gives no bonus; at level 4 with addBuff 5 the bonus is (4 -
        // 1) * 5 = 15, added to every line shown.
        if (this.extra != null && this.extra.level > 1)
        {
            addBuffLevel = (this.extra.level - 1) * this.addBuff;
        }

        for (int i = 0; i < CardBase.AttributeNames.Length; i++)
        {
            // The cast truncates, so a base of 0.8 becomes 0 and that attribute gets no line.
            int property = (int)this.getValue<float>(CardBase.AttributeNames[i]);
            if (property > 0)
            {
                int random = 0;
                if (this.extra != null && this.extra.randomAttrs != null)
                {
                    random = (int)this.extra.randomAttrs.getValue<float>(CardBase.AttributeNames[i]);
                }
                if (random > 0)
                {
                    sb.AppendLine(string.Format("{0} +{1}(+{2})", CardBase.AttributeFriendlyNames[i], property + addBuffLevel, random));
                }
                else
                {
                    sb.AppendLine(string.Format("{0} +{1}", CardBase.AttributeFriendlyNames[i], property + addBuffLevel));
                }
            }
        }
        // Returns an empty string when no base attribute is above 0.
        return sb.ToString();
    }

    /// <summary>
    /// One line per positive base attribute, in the order of getFriendlyAttributeText: "1" where the
    /// random bonus reaches the club's maximum, "0" otherwise.
    /// </summary>
    public string getMaxAttribute()
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < CardBase.AttributeNames.Length; i++)
        {
            int attr = (int)this.getValue<float>(CardBase.AttributeNames[i]);
            if (attr > 0)
            {
                // The random bonus is truncated before the comparison; without extra or
                // randomAttrs, every line is "0".
                if (this.extra != null && this.extra.randomAttrs != null
                    && (int)this.extra.randomAttrs.getValue<float>(CardBase.AttributeNames[i]) >= GM.current.playerClub.freeArmorRandomAttrMax)
                {
                    sb.AppendLine("1");
                }
                else
                {
                    sb.AppendLine("0");
                }
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// MemberwiseClone shares extra with the original.
    /// </summary>
    public FreeArmor ShallowCopy()
    {
        return (FreeArmor)this.MemberwiseClone();
    }
}
