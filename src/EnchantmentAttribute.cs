/// <summary>
/// Table row of enchantment attribute factors, adding a type id and a level.
/// </summary>
public class EnchantmentAttribute : CardAttributeFactor{
    //enchant attribute id
    [CCTableCol]public int typeId;

    [CCTableCol]public int level;
    public EnchantmentAttribute():base(){}



}
