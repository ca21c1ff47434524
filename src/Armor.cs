/*
 * An Armor item carries table columns for its level limit, enchantment ids and numbers, and float
 * bonuses per attribute, and turns those bonuses into display text. Each text method walks
 * CardBase.AttributeNames in order, reads the value by name with getValue<float>, truncates it to
 * int and appends one line per positive value, labelled with the entry at the same index in
 * CardBase.AttributeFriendlyNames. The First3 and Last variants split that sequence: the first
 * three lines, then the lines after them. The overloads taking an EnchantmentAttribute also print
 * that object's bonus for the same attribute inside a green rich-text colour tag.
 */
using UnityEngine;
using System;
using System.Text;


/// <summary>
/// Equipment item; the enchantment objects are ignored by the table and serializer: CardBase.calArmor
/// sets them from the wearing card's slot.
/// </summary>
public class Armor:Item{
    /// <summary>
    /// The type tag is assigned here, after the base constructor has run.
    /// </summary>
    public Armor():base(){
        type=ClassType.Armor;
    }
    //enchant info

    [CCTableCol]public int limitLevel;

    //enchantment attribute
    [CCTableCol]public int enchantmentTypeId;
    [CCTableCol]public int enchantmentAttributeTypeId;
    [System.NonSerialized,CCIgnore]
    public EnchantmentAttribute enchantmentAttribute;

    //enchantment
    [CCTableCol]public int enchantmentNumber;
    [System.NonSerialized,CCIgnore]
    public Enchantment enchantment;
    [CCIgnore]public int enchantmentExp;

    //普通
    [CCTableCol]public float energy;
    /// <summary>
    /// The text methods do not touch these fields directly; they fetch values through getValue
    /// using the name strings in CardBase.AttributeNames.
    /// </summary>
    [CCTableCol]public float speed;
    [CCTableCol]public float header;
    [CCTableCol]public float shootStrength;
    [CCTableCol]public float shoot;
    [CCTableCol]public float passBall;
    [CCTableCol]public float dribbling;
    [CCTableCol]public float spot;
    [CCTableCol]public float compete;
    [CCTableCol]public float tackle;
    [CCTableCol]public float catchSaves;
    [CCTableCol]public float kickOff;


    [IFix.Core.IDTag(0)]
    public string getFriendlyAttributeText(){
        System.Text.StringBuilder builder=new System.Text.StringBuilder();
        for(int i=0; i<CardBase.AttributeNames.Length; ++i){
            // The int cast truncates, so 2.9 prints as +2 and 0.7 becomes 0 and gets no line. This
            // overload writes "+{1}" with no space, unlike the other five.
            int attributeValue=(int)getValue<float>( CardBase.AttributeNames[i] );
            if(attributeValue>0){
                builder.AppendLine(string.Format("{0} +{1}",
                    CardBase.AttributeFriendlyNames[i],attributeValue));
            }
        }
        return builder.ToString();
    }
    [IFix.Core.IDTag(0)]
    public string getFriendlyAttributeFirst3Text(){
        // index counts the lines written; once it reaches 3 the loop still runs to the end but
        // appends nothing more.
        int index =0;
        System.Text.StringBuilder builder=new System.Text.StringBuilder();
        for(int i=0; i<CardBase.AttributeNames.Length; ++i){
            int attributeValue=(int)getValue<float>( CardBase.AttributeNames[i] );
            if(attributeValue>0 && index<3 ){
                index ++;
                builder.AppendLine(string.Format("{0} + {1}",
                    CardBase.AttributeFriendlyNames[i],attributeValue));
            }
        }
        return builder.ToString();
    }

    [IFix.Core.IDTag(0)]
    public string getFriendlyAttributeLastText(){
        int index =0;
        System.Text.StringBuilder builder=new System.Text.StringBuilder();
        for(int i=0; i<CardBase.AttributeNames.Length; ++i){
            int attributeValue=(int)getValue<float>( CardBase.AttributeNames[i] );
            // index counts positive attributes up to seven, and only counts four to seven are
            // written, because counts one to three are what getFriendlyAttributeFirst3Text shows.
            // With five positive attributes, the fourth and fifth print here. After the seventh,
            // index stays at 7 and nothing further is written.
            if(attributeValue>0 && index<=6){
                index ++;
                if(index>3){
                    builder.AppendLine(string.Format("{0} + {1}",
                     CardBase.AttributeFriendlyNames[i],attributeValue));
                }
            }
        }
        return builder.ToString();
    }


    [IFix.Core.IDTag(1)]
    public string getFriendlyAttributeText(EnchantmentAttribute enchantmentAttribute){
        System.Text.StringBuilder builder=new System.Text.StringBuilder();
        for(int i=0; i<CardBase.AttributeNames.Length; ++i){
            int enchantValue=(int)enchantmentAttribute.getValue<float>( CardBase.AttributeNames[i] );
            int attributeValue=(int)getValue<float>( CardBase.AttributeNames[i] );
            // The enchantment value is checked first. An attribute whose own value is 0 still gets
            // a line when only the enchantment raises it, for example "name + 0 + 5" with the 5 in
            // green.
            if(enchantValue>0){
                builder.AppendLine(string.Format("{0} + {1} <color=green>+ {2}</color>",
                    CardBase.AttributeFriendlyNames[i],attributeValue,enchantValue));
            }
            else if(attributeValue>0){
                builder.AppendLine(string.Format("{0} + {1}",
                    CardBase.AttributeFriendlyNames[i],attributeValue));
            }
        }
        return builder.ToString();
    }

    [IFix.Core.IDTag(1)]
    public string getFriendlyAttributeFirst3Text(EnchantmentAttribute enchantmentAttribute){
        int index =0;
        System.Text.StringBuilder builder=new System.Text.StringBuilder();
        for(int i=0; i<CardBase.AttributeNames.Length; ++i){
            int enchantValue=(int)enchantmentAttribute.getValue<float>( CardBase.AttributeNames[i] );
            int attributeValue=(int)getValue<float>( CardBase.AttributeNames[i] );
            // Both kinds of line raise index, so at most three lines appear.
            if(enchantValue>0 && index<3 ){
                index ++;
                builder.AppendLine(string.Format("{0} + {1} <color=green>+ {2}</color>",
                    CardBase.AttributeFriendlyNames[i],attributeValue,enchantValue));
            }
            else if(attributeValue>0 &&index<3 ){
                index ++;
                builder.AppendLine(string.Format("{0} + {1}",
                    CardBase.AttributeFriendlyNames[i],attributeValue));
            }
        }
        return builder.ToString();
    }
    [IFix.Core.IDTag(1)]
    public string getFriendlyAttributeLastText(EnchantmentAttribute enchantmentAttribute){
        int index =0;
        System.Text.StringBuilder builder=new System.Text.StringBuilder();
        for(int i=0; i<CardBase.AttributeNames.Length; ++i){
            int enchantValue=(int)enchantmentAttribute.getValue<float>( CardBase.AttributeNames[i] );
            int attributeValue=(int)getValue<float>( CardBase.AttributeNames[i] );
            // Both kinds of line raise index here, as in the first-three method, so the two
            // methods split the lines between them.
            if(enchantValue>0 && index<=6 ){
                index ++;
                // Counts one to three are skipped here because the first-three overload already
                // produced those lines.
                if(index>3){
                    builder.AppendLine(string.Format("{0} + {1} <color=green>+ {2}</color>",
                        CardBase.AttributeFriendlyNames[i],attributeValue,enchantValue));
                }
               
            }
            else if(attributeValue>0 && index<=6 ){
                 index ++;
                if(index>3){
                    builder.AppendLine(string.Format("{0} + {1}",
                        CardBase.AttributeFriendlyNames[i],attributeValue));
                }
            }
        }
        return builder.ToString();
    }
}
