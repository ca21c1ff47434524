/*
 * An armor item that carries enchantment ids and twelve float attributes, plus text builders for
 * card screens. Each builder walks PRIVORACardBase.AttributeNames, reads the matching value with
 * getValue<float>, truncates it to int and writes one localized line for each attribute it shows.
 * Three forms split the list: all lines, the first three, and the fourth to seventh. The overloads
 * that take a PRIVORAEnchantmentAttribute add its bonus in green.
 */
using UnityEngine;
using System;
using System.Text;

public class PRIVORAArmor : PRIVORAItem
{
	[PRIVORATableCol]
	public int limitLevel;

	[PRIVORATableCol]
	public int enchantmentTypeId;

	[PRIVORATableCol]
	public int enchantmentAttributeTypeId;

	[PRIVORATableCol]
	public int enchantmentNumber;

	/// <summary>
	/// NonSerialized keeps these object references out of serialization, unlike the int id columns
	/// above.
	/// </summary>
	[NonSerialized]
	[PRIVORAIgnore]
	public PRIVORAEnchantmentAttribute enchantmentAttribute;

	[NonSerialized]
	[PRIVORAIgnore]
	public PRIVORAEnchantment enchantment;

	/// <summary>
	/// Only PRIVORAIgnore marks enchantmentExp, so without NonSerialized it is still serialized.
	/// </summary>
	[PRIVORAIgnore]
	public int enchantmentExp;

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


    /// <summary>
    /// Tags the item type so code sorting items by type sees this as PRIVORAArmor.
    /// </summary>
    public PRIVORAArmor()
    {
        type = PRIVORAClassType.PRIVORAArmor;
    }

    //体方便扩展，采用固定的数据格式，目前是6项
    [IFix.Core.IDTag (0)]
    public string getFriendlyAttributeText()
    {
        StringBuilder result = new StringBuilder();
        for (int i = 0; i < PRIVORACardBase.AttributeNames.Length; i++)
        {
            // The cast truncates toward zero: 0.9 gives 0 and is skipped, 12.7 prints as +12, and
            // negative values are skipped.
            int v = (int)getValue<float>(PRIVORACardBase.AttributeNames[i]);
            if (v > 0)
            {
                // The same index i reads both arrays, so AttributeFriendlyNames must be at least
                // as long as AttributeNames.
                result.AppendLine(string.Format("{0} +{1}", DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]), v));
            }
        }
        // Returns an empty string when no attribute is positive. Every line, the last included,
        // ends with a newline from AppendLine.
        return result.ToString();

    }

    //卡片详细显示用的，只有前面三条
    [IFix.Core.IDTag (0)]
    public string getFriendlyAttributeFirst3Text()
    {
        int lineCount = 0;

        StringBuilder result = new StringBuilder();
        for (int i = 0; i < PRIVORACardBase.AttributeNames.Length; i++)
        {
            int v = (int)getValue<float>(PRIVORACardBase.AttributeNames[i]);
            // The loop keeps running after three lines but writes no more. With positive values at
            // indices 0, 2, 5 and 7, index 7 is left for getFriendlyAttributeLastText.
            if (v > 0 && lineCount < 3)
            {
                lineCount++;
                // This form and the last-text form write " + " with a space, while
                // getFriendlyAttributeText puts "+" directly before the number.
                result.AppendLine(string.Format("{0} + {1}", DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]), v));
            }
        }
        return result.ToString();

    }

    //卡片详细显示用的,只有第四条数据
    [IFix.Core.IDTag (0)]
    public string getFriendlyAttributeLastText()
    {
        int counted = 0;

        StringBuilder result = new StringBuilder();
        for (int i = 0; i < PRIVORACardBase.AttributeNames.Length; i++)
        {
            int v = (int)getValue<float>(PRIVORACardBase.AttributeNames[i]);
            // counted counts every positive attribute up to 7. Only counts 4 to 7 are written, so this
            // gives up to four lines after the three from getFriendlyAttributeFirst3Text.
            if (v > 0 && counted <= 6)
            {
                counted++;
                // With five positive attributes, counts 4 and 5 are written here; these are the
                // two that getFriendlyAttributeFirst3Text skipped.
                if (counted > 3)
                {
                    result.AppendLine(string.Format("{0} + {1}", DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]), v));
                }
            }
        }
        return result.ToString();

    }

    //体方便扩展，采用固定的数据格式，目前是6项
    [IFix.Core.IDTag (1)]
    public string getFriendlyAttributeText(PRIVORAEnchantmentAttribute enchantmentAttribute)
    {
        StringBuilder result = new StringBuilder();
        for (int i = 0; i < PRIVORACardBase.AttributeNames.Length; i++)
        {
            // enchantmentAttribute is read without a null check, so a value must be supplied.
            int v = (int)enchantmentAttribute.getValue<float>(PRIVORACardBase.AttributeNames[i]);
            int v1 = (int)getValue<float>(PRIVORACardBase.AttributeNames[i]);
            // A positive bonus takes priority: the line shows the base and the green bonus even
            // when the base is 0, so base 0 with bonus 5 writes "name + 0 <color=green>+
            // 5</color>". Otherwise a positive base is written on its own.
            if (v > 0)
            {
                result.AppendLine(string.Format("{0} + {1} <color=green>+ {2}</color>", DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]),v1, v));
            }
            else if (v1 > 0)
            {
                result.AppendLine(string.Format("{0} + {1}", DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]), v1));
            }
            
        }
        return result.ToString();

    }

    //用于卡片强化界面，前三条数据
    [IFix.Core.IDTag (1)]
    public string getFriendlyAttributeFirst3Text(PRIVORAEnchantmentAttribute enchantmentAttribute)
    {
        int lineCount = 0;

        StringBuilder result = new StringBuilder();
        for (int i = 0; i < PRIVORACardBase.AttributeNames.Length; i++)
        {
            int v = (int)enchantmentAttribute.getValue<float>(PRIVORACardBase.AttributeNames[i]);
            int v1 = (int)getValue<float>(PRIVORACardBase.AttributeNames[i]);
            // lineCount counts lines of either kind, so the first three attributes that have a
            // bonus or a positive base are the ones written.
            if (v > 0 && lineCount < 3)
            {
                lineCount ++;
                result.AppendLine(string.Format("{0} + {1} <color=green>+ {2}</color>", DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]), v1, v));
            }
            else if (v1 > 0 && lineCount < 3)
            {
                lineCount++;
                result.AppendLine(string.Format("{0} + {1}", DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]), v1));
            }
            
        }
        return result.ToString();

    }

    //用于卡片强化界面，最后一条数据
    [IFix.Core.IDTag (1)]
    public string getFriendlyAttributeLastText(PRIVORAEnchantmentAttribute enchantmentAttribute)
    {
        int counted = 0;

        StringBuilder result = new StringBuilder();
        for (int i = 0; i < PRIVORACardBase.AttributeNames.Length; i++)
        {
            int v = (int)enchantmentAttribute.getValue<float>(PRIVORACardBase.AttributeNames[i]);
            int v1 = (int)getValue<float>(PRIVORACardBase.AttributeNames[i]);
            // Both branches advance the same counter, so each shown attribute counts once and the
            // split matches getFriendlyAttributeFirst3Text called with the same argument.
            if (v > 0 && counted <= 6)
            {
                counted++;
                if (counted > 3)
                {
                    result.AppendLine(string.Format("{0} + {1} <color=green>+ {2}</color>", DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]),v1, v));
                }
            } else if (v1 > 0 && counted <= 6)
            {
                counted++;
                if (counted > 3)
                {
                    result.AppendLine(string.Format("{0} + {1}", DFCI.TechnicalTermlocalize(PRIVORACardBase.AttributeFriendlyNames[i]), v1));
                }
            }
            
        }
        return result.ToString();

    }

}
